/*
 * Defines two custom Part 1 bosses, a forge boss with a hammer and a spider boss that parasitizes
 * the player's cards, along with the encounter blueprints and map-node data they rely on.
 * AddBossBlueprints registers blueprints under names such as "bit_MartelP1", and the sequencers'
 * BuildCustomEncounter and the opponents' StartNewPhaseSequence look those blueprints up by the
 * same names, so registration must happen before either boss battle starts. AddBossNodes writes
 * the registered ids into Plugin fields, and the BossType overrides read those fields back.
 * MagmaBossMask.Setup must run before the magma intro puts on the mask. The magma opponent creates
 * its MagmaHammerSlam behaviour during its intro and then uses it in the phase-two forge sequence.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DiskCardGame;
using InscryptionAPI.Encounters;
using InscryptionAPI.Masks;
using InscryptionAPI.Card;
using MonoMod.Utils;
using NevernamedsSigils;
using Pixelplacement;
using UnityEngine;


namespace LanveNex
{
    /// <summary>
    /// Holds the nested boss types and the two static registration methods; it has no state of its
    /// own.
    /// </summary>
    public class Bosses
    {
        /// <summary>
        /// Registers a Leshy mask whose model is a prefab from the plugin's region mask bundle, and
        /// keeps the id that the game assigns to it.
        /// </summary>
        public class MagmaBossMask : MaskBehaviour
        {
            /// <summary>
            /// Holds the id assigned by Setup. MagmaBossOpponent.IntroSequence passes it to
            /// PutOnMask, so Setup has to run before that intro plays.
            /// </summary>
            public static LeshyAnimationController.Mask ID;

            public static void Setup()
            {
                // The lookup points at the "magmask" asset in Plugin.regionMasksBundle, which must
                // already be loaded when Setup is called.
                var resLookup = new InscryptionAPI.Items.ResourceLookup();
                resLookup.FromAssetBundle(Plugin.regionMasksBundle, "magmask");
                // The prefab is registered first so that the returned model type can be attached
                // to the new mask two lines below.
                var model = MaskManager.RegisterPrefab(Plugin.PluginGuid, "magmask", resLookup);
                var mask = MaskManager.Add(Plugin.PluginGuid, "Magma");
                mask.SetModelType(model);
                // Setup stores the id only after the model type is set, so a mask reached through
                // ID already has its model.
                ID = mask.ID;
            }
        }

        /// <summary>
        /// Runs the battle-level hooks of the magma boss. It builds the phase-one encounter and
        /// hands the player a card at each upkeep, choosing the card by how many lives the opponent
        /// has left.
        /// </summary>
        public class MagmaBossSpecialBattleSequencer : BossBattleSequencer
        {
            /// <summary>
            /// This static readonly registration runs the first time the class is touched.
            /// MagmaBossOpponent.FullOpponent reads its Id, so touching the opponent also forces
            /// this registration.
            /// </summary>
            public static readonly SpecialSequenceManager.FullSpecialSequencer FullSequencer = SpecialSequenceManager.Add(Plugin.PluginGuid, nameof(MagmaBossSpecialBattleSequencer), typeof(MagmaBossSpecialBattleSequencer));
            /// <summary>
            /// Plugin.MagmaBoss is assigned in AddBossNodes. Until that method runs, this property
            /// returns whatever that field held before.
            /// </summary>
            public override Opponent.Type BossType => Plugin.MagmaBoss;
            public override StoryEvent DefeatedStoryEvent => Plugin.MagmaDefeated;

            /// <summary>
            /// Starts from the base encounter, then replaces its blueprint and turn plan, and on
            /// harder nodes adds a fixed opening board.
            /// </summary>
            public override EncounterData BuildCustomEncounter(CardBattleNodeData nodeData)
            {
                EncounterData encounter = base.BuildCustomEncounter(nodeData);

                // This name must match the name used in AddBossBlueprints. EncounterHelper
                // resolves it from the blueprints registered there.
                encounter.Blueprint = EncounterHelper.GetBlueprintData("bit_MartelP1");
                // The plan difficulty is the node difficulty plus the run's modifier. For example,
                // a node of difficulty 10 in a run with modifier 2 builds the plan at 12.
                encounter.opponentTurnPlan = EncounterBuilder.BuildOpponentTurnPlan(encounter.Blueprint, nodeData.difficulty + RunState.Run.DifficultyModifier, true);
                // The threshold checks only the node difficulty and ignores the modifier. A node
                // at 14 with modifier 3 gets a plan built at 17 but no start condition, while a
                // node at 15 gets the preset cards.
                if (nodeData.difficulty >= 15)
                {
                    // A fresh start condition leaves every opponent slot empty except the two
                    // entries filled below.
                    EncounterData.StartCondition startCondition = new EncounterData.StartCondition();
                    Plugin.Log.LogInfo("Placing Fire Tree");
                    startCondition.cardsInOpponentSlots[0] = CardLoader.GetCardByName("dordeBex_Fire Tree");
                    Plugin.Log.LogInfo("Placing Coal Piles");
                    // Length - 1 is the last, rightmost opponent slot, so the Fire Tree and the
                    // Coal Pile sit at opposite ends of the board, whatever the slot count.
                    startCondition.cardsInOpponentSlots[startCondition.cardsInOpponentSlots.Length - 1] = CardLoader.GetCardByName("dordeBex_Coal Pile");
                    Plugin.Log.LogInfo("Piles placed.");
                    // Appended instead of replacing the list, so any start conditions the base
                    // encounter produced are kept.
                    encounter.startConditions.Add(startCondition);
                }

                return encounter;
            }

            /// <summary>
            /// Overridden to finish at once, so nothing runs at the end of the opponent's combat
            /// phase.
            /// </summary>
            public override IEnumerator OpponentCombatEnd()
            {
                yield break;
            }

            /// <summary>
            /// Finishes at once as well, so losing a life triggers no sequence from this sequencer.
            /// </summary>
            public override IEnumerator OpponentLifeLost()
            {
                yield break;
            }

            /// <summary>
            /// At each player upkeep, gives the player a Shackle while the opponent has more than
            /// one life, and a Coal Pile once it has one life or fewer. Both branches first bring
            /// the camera to the board if it is elsewhere, pausing 0.2 s on each side of the
            /// switch.
            /// </summary>
            public override IEnumerator PlayerUpkeep()
            {
                LeshyAnimationController.Instance.SetEyesAnimated(true);
                // With 2 lives left the first branch runs and gives a Shackle; with 1 life left
                // the else branch runs and gives a Coal Pile.
                if (TurnManager.Instance.Opponent.NumLives > 1)
                {
                    if (ViewManager.Instance.CurrentView != View.Board)
                    {
                        yield return new WaitForSeconds(0.2f);
                        ViewManager.Instance.SwitchToView(View.Board, false, false);
                        yield return new WaitForSeconds(0.2f);
                    }
                    // The spawn is awaited and followed by a 0.45 s pause, so the card finishes
                    // arriving before upkeep continues.
                    yield return CardSpawner.Instance.SpawnCardToHand(CardLoader.GetCardByName("dordeBex_Shackle"), null, 0.25f, null);
                    yield return new WaitForSeconds(0.45f);
                }
                else
                {
                    if (ViewManager.Instance.CurrentView != View.Board)
                    {
                        yield return new WaitForSeconds(0.2f);
                        ViewManager.Instance.SwitchToView(View.Board, false, false);
                        yield return new WaitForSeconds(0.2f);
                    }
                    yield return CardSpawner.Instance.SpawnCardToHand(CardLoader.GetCardByName("dordeBex_Coal Pile"), null, 0.25f, null);
                    yield return new WaitForSeconds(0.45f);
                }
            }
        }

        /// <summary>
        /// The magma boss opponent. It plays the masked intro, and at the phase change it forges
        /// its own board cards into knights, switches to the phase-two blueprint and recolours the
        /// table while its scene effects are shown.
        /// </summary>
        public class MagmaBossOpponent : Part1BossOpponent
        {
            public override string DefeatedPlayerDialogue => "Into the molten rock...";
            public override bool GiveCurrencyOnDefeat => true;
            public override Color InteractablesGlowColor => GameColors.Instance.brightBlue;

            /// <summary>
            /// Registered with the sequencer's Id, so the sequencer's static registration has to
            /// run before this one. Reading FullSequencer.Id here makes it do so.
            /// </summary>
            public static readonly OpponentManager.FullOpponent FullOpponent = OpponentManager.Add(Plugin.PluginGuid, nameof(MagmaBossOpponent), MagmaBossSpecialBattleSequencer.FullSequencer.Id, typeof(MagmaBossOpponent));
            /// <summary>
            /// Stays null until IntroSequence creates it. ForgeMetalSequence calls StrikeCardSlot
            /// on it for each opponent card, so a phase change that skips the intro and still finds
            /// opponent cards would have nothing to call.
            /// </summary>
            private MagmaHammerSlam hammerSlam;

            /// <summary>
            /// Fades the current music before running the base intro, then plays the pre-intro
            /// dialogue. After that it puts on the mask, starts the forge loop, zooms on the face,
            /// creates the hammer behaviour and plays the main intro. At the end it unlocks the
            /// view so the player can look around.
            /// </summary>
            public override IEnumerator IntroSequence(EncounterData encounter)
            {
                // The empty array is passed as the list of loop indices, given as an explicit
                // empty int array.
                AudioController.Instance.FadeOutLoop(0.75f, new int[0]);
                yield return base.IntroSequence(encounter);
                yield return new WaitForSeconds(0.75f);
                ViewManager.Instance.SwitchToView(View.Board, false, true);
                yield return new WaitForSeconds(0.25f);

                yield return TextDisplayer.Instance.PlayDialogueEvent("MagmaBossPreIntro_bitty", TextDisplayer.MessageAdvanceMode.Input, TextDisplayer.EventIntersectMode.Wait, null, null);

                yield return new WaitForSeconds(0.15f);
                // The mask goes on only after the pre-intro dialogue, so that dialogue is
                // delivered without it.
                LeshyAnimationController.Instance.PutOnMask(MagmaBossMask.ID, false);
                LeshyAnimationController.Instance.SetEyesAnimated(true);
                AudioController.Instance.SetLoopAndPlay("calnerio.inscryption.regions_forgeboss_loop.ogg", 0, true, true);
                AudioController.Instance.SetLoopVolume(0f, 4f, AudioController.FadeType.LINEAR_TO_TARGET, true);
                yield return new WaitForSeconds(1.50f);
                // The tilt set here is undone by ResetHeadTilt when the scene effects are hidden.
                OpponentAnimationController.Instance.SetHeadTilt(5f, 1.5f, 0.1f);
                yield return FaceZoomSequence();

                // Created before the main intro dialogue and kept in the field, so the phase-two
                // forge sequence can reuse this instance.
                hammerSlam = InstantiateBossBehaviour<MagmaHammerSlam>();

                yield return TextDisplayer.Instance.PlayDialogueEvent("MagmaBossIntro_bitty", TextDisplayer.MessageAdvanceMode.Input, TextDisplayer.EventIntersectMode.Wait, null, null);
                
                ViewManager.Instance.SwitchToView(View.Board, false, false);
                // Unlocking here hands camera control back to the player once the intro ends.
                ViewManager.Instance.Controller.LockState = ViewLockState.Unlocked;
                yield return new WaitForSeconds(0.25f);
                yield return new WaitForSeconds(0.50f);
                LeshyAnimationController.Instance.SetEyesAnimated(true);
            }

            /// <summary>
            /// If the base class reports a glitch phase, its glitch sequence runs instead of
            /// everything else. Otherwise the view is locked, the forge sequence runs, the
            /// phase-two blueprint replaces the turn plan, new cards are queued, and the view is
            /// unlocked again.
            /// </summary>
            public override IEnumerator StartNewPhaseSequence()
            {
                if (base.HasGrizzlyGlitchPhase(0))
                {
                    yield return base.GrizzlyGlitchSequence();
                }
                else
                {
                    ViewManager.Instance.Controller.LockState = ViewLockState.Locked;
                    yield return ForgeMetalSequence();
                    // The Blueprint property now points at phase two, so the plan built below
                    // comes from the "bit_MartelP2" registration.
                    this.Blueprint = EncounterHelper.GetBlueprintData("bit_MartelP2");
                    // Falls back to 0 when there is no battle node data. With data, the sum
                    // follows the same rule as phase one, for example 10 + 2 = 12.
                    int difficulty = 0;
                    if (TurnManager.Instance.BattleNodeData != null)
                    {
                        difficulty = TurnManager.Instance.BattleNodeData.difficulty + RunState.Run.DifficultyModifier;
                    }
                    List<List<CardInfo>> plan = EncounterBuilder.BuildOpponentTurnPlan(this.Blueprint, difficulty, false);
                    // The new plan goes through the base class's replace-and-append call before
                    // QueueNewCards, so the queued cards come from phase two.
                    base.ReplaceAndAppendTurnPlan(plan);
                    yield return this.QueueNewCards(true, true);
                    ViewManager.Instance.Controller.LockState = ViewLockState.Unlocked;
                }
            }

            /// <summary>
            /// If the opponent has cards on the board, announces the forging, plays the arm
            /// animation, strikes each of those cards with the hammer and then hides the arm. If it
            /// has none, it shows a short line instead. In both cases it ends by placing a Coal
            /// Pile in each opponent slot that is still open.
            /// </summary>
            private IEnumerator ForgeMetalSequence()
            {
                // The count only decides which branch runs. The loop below calls GetOpponentCards
                // again to get the cards it strikes.
                int opponentCardNumber = BoardManager.Instance.GetOpponentCards().Count();
                if (opponentCardNumber > 0)
                {
                    LeshyAnimationController.Instance.SetEyesAnimated(true);
                    yield return TextDisplayer.Instance.ShowUntilInput("TIME TO FORGE METAL!", -0.65f, 0.4f, Emotion.Neutral, TextDisplayer.LetterAnimation.Jitter, DialogueEvent.Speaker.Single, null, true);
                    LeshyAnimationController.Instance.SetEyesAnimated(true);
                    // "prospector_intro" brings the right arm in before the first strike. The
                    // trigger set after the loop sends it away again.
                    LeshyAnimationController.Instance.RightArm.PlayAnimation("prospector_intro");
                    foreach (PlayableCard card in BoardManager.Instance.GetOpponentCards())
                    {
                        yield return hammerSlam.StrikeCardSlot(card.slot);
                        // StrikeCardSlot unlocks the view when it finishes, so the lock is put
                        // back after each strike to keep the player out until the phase change is
                        // done.
                        ViewManager.Instance.Controller.LockState = ViewLockState.Locked;
                    }
                    LeshyAnimationController.Instance.RightArm.SetTrigger("prospector_hide");
                    yield return new WaitForSeconds(0.1f);
                    LeshyAnimationController.Instance.SetEyesAnimated(true);
                    yield return TextDisplayer.Instance.ShowUntilInput("GO MY KNIGHTS!", -0.65f, 0.4f, Emotion.Neutral, TextDisplayer.LetterAnimation.Jitter, DialogueEvent.Speaker.Single, null, true);
                    LeshyAnimationController.Instance.SetEyesAnimated(true);
                }
                else
                {
                    yield return new WaitForSeconds(0.5f);
                    LeshyAnimationController.Instance.SetEyesAnimated(true);
                    yield return TextDisplayer.Instance.ShowUntilInput("Ah... no materials...", -0.65f, 0.4f, Emotion.Neutral, TextDisplayer.LetterAnimation.Jitter, DialogueEvent.Speaker.Single, null, true);
                    LeshyAnimationController.Instance.SetEyesAnimated(true);
                }

                // Runs after either branch. Slots emptied by a strike where no Knight appeared
                // also get a Coal Pile. For example, four slots with one Knight present receive
                // three Coal Piles.
                foreach (CardSlot slot in BoardManager.Instance.GetOpponentOpenSlots(null))
                {
                    yield return BoardManager.Instance.CreateCardInSlot(CardLoader.GetCardByName("dordeBex_Coal Pile"), slot, 0.1f, true);
                }
            }
            /// <summary>
            /// With true, blackens the hair, swings the hanging light in a looping ping-pong tween,
            /// brightens it, gives it a cookie texture and recolours the table in oranges. With
            /// false, undoes each of those steps and also resets the head tilt set during the
            /// intro.
            /// </summary>
            public override void SetSceneEffectsShown(bool showEffects)
            {
                if (showEffects)
                {
                    LeshyAnimationController.Instance.SetHairColor(Color.black);
                    LeshyAnimationController.Instance.SetEyesAnimated(true);
                    // The rotation loops until it is cancelled. The else branch cancels it through
                    // the same transform's instance id, which is the id the tween is tracked
                    // under.
                    Tween.Rotate(ExplorableAreaManager.Instance.HangingLight.transform, new Vector3(150f, 0f, 0f), Space.World, 25, 0f, Tween.EaseInOut, Tween.LoopType.PingPong, null, null, true);
                    ExplorableAreaManager.Instance.SetHangingLightIntensity(10f);
                    ExplorableAreaManager.Instance.SetHangingLightCookie(ResourceBank.Get<Texture>("Art/Effects/WavesTextureCube"));
                    Color fogColor = GameColors.Instance.orange;
                    // The fog uses the palette orange at half alpha, while the other table colours
                    // keep their own alpha.
                    fogColor.a = 0.5f;
                    // The glow colour is passed in two positions, so interactables keep the bright
                    // blue set by InteractablesGlowColor.
                    TableVisualEffectsManager.Instance.ChangeTableColors(GameColors.Instance.orange, GameColors.Instance.marigold, this.InteractablesGlowColor, fogColor, GameColors.Instance.red, this.InteractablesGlowColor, GameColors.Instance.gray, GameColors.Instance.gray, GameColors.Instance.lightGray);
                }
                else
                {
                    LeshyAnimationController.Instance.ResetHairColor();
                    Tween.Cancel(ExplorableAreaManager.Instance.HangingLight.transform.GetInstanceID());
                    ExplorableAreaManager.Instance.ResetHangingLightIntensity();
                    ExplorableAreaManager.Instance.ClearHangingLightCookie();
                    TableVisualEffectsManager.Instance.ResetTableColors();
                    OpponentAnimationController.Instance.ResetHeadTilt(0.2f);
                }
            }
        }
        /// <summary>
        /// A boss behaviour with empty setup and cleanup. Its only job is StrikeCardSlot, which the
        /// magma opponent calls during its phase change.
        /// </summary>
        public class MagmaHammerSlam : BossBehaviour
        {
            public override IEnumerator Initialize()
            {
                yield break;
            }

            public override IEnumerator CleanUp()
            {
                yield break;
            }

            /// <summary>
            /// Raises the arm to strike, moves the view to the opponent queue, shifts the arm over
            /// the given slot and plays a hit sound. It schedules the arm to return, kills any card
            /// in the slot, and places a Knight if the slot is then empty. At the end it goes back
            /// to the board view and unlocks it.
            /// </summary>
            public IEnumerator StrikeCardSlot(CardSlot slot)
            {
                ViewManager.Instance.SwitchToView(View.Board, false, false);
                yield return new WaitForSeconds(0.1f);
                LeshyAnimationController.Instance.RightArm.SetTrigger("prospector_strike");
                yield return new WaitForSeconds(0.5f);
                ViewManager.Instance.SwitchToView(View.OpponentQueue, false, true);
                // The x offset is (3 - index) * -1.4. Slot 0 gives -4.2, slot 1 gives -2.8 and
                // slot 3 gives 0. The z offset is 2 for opponent slots and 0 for player slots.
                Vector3 offset = new Vector3((3 - slot.Index) * -1.4f, 0f, slot.IsPlayerSlot ? 0f : 2f);
                LeshyAnimationController.Instance.RightArm.OffsetPosition(offset, 0.2f);
                yield return new WaitForSeconds(0.25f);
                AudioController.Instance.PlaySound3D("metal_object_hit#1", MixerGroup.TableObjectsSFX, slot.transform.position, 1f, 0f, new AudioParams.Pitch(AudioParams.Pitch.Variation.Small), null, null, null, false);
                // The reset is scheduled rather than awaited, so the arm returns 0.35 s later
                // while the card's death runs at the same time.
                CustomCoroutine.WaitThenExecute(0.35f, delegate
                {
                    LeshyAnimationController.Instance.RightArm.ResetPosition(0.2f, false);
                }, false);
                if (slot.Card != null)
                {
                    // The card is captured from the slot and killed, and the coroutine waits until
                    // its death sequence has finished.
                    yield return slot.Card.Die(false, null, true);
                    // Checked again after the death, because the slot may not be empty by then.
                    // The Knight is placed only if nothing occupies the slot.
                    if (slot.Card == null)
                    {
                        yield return new WaitForSeconds(0.25f);
                        yield return BoardManager.Instance.CreateCardInSlot(CardLoader.GetCardByName("dordeBex_Knight"), slot, 0.1f, true);
                    }
                }
                yield return new WaitForSeconds(0.35f);
                ViewManager.Instance.SwitchToView(View.Board, false, false);
                // Leaves the view unlocked. ForgeMetalSequence locks it again after each call.
                ViewManager.Instance.Controller.LockState = ViewLockState.Unlocked;
                yield break;
            }
        }
        /// <summary>
        /// The battle-level hooks of the spider boss. It builds the phase-one encounter and, at
        /// each player upkeep, parasitizes one random player card.
        /// </summary>
        public class SpiderBossSpecialBattleSequencer : BossBattleSequencer
        {
            public static readonly SpecialSequenceManager.FullSpecialSequencer FullSequencer = SpecialSequenceManager.Add(Plugin.PluginGuid, nameof(SpiderBossSpecialBattleSequencer), typeof(SpiderBossSpecialBattleSequencer));
            public override Opponent.Type BossType => Plugin.SpiderBoss;
            public override StoryEvent DefeatedStoryEvent => Plugin.SpiderDefeated;

            /// <summary>
            /// Tracked per sequencer instance, so the warning line appears only at the first player
            /// upkeep of the battle.
            /// </summary>
            private bool bittenOnce = false;

            public override EncounterData BuildCustomEncounter(CardBattleNodeData nodeData)
            {
                EncounterData encounter = base.BuildCustomEncounter(nodeData);

                encounter.Blueprint = EncounterHelper.GetBlueprintData("bit_SpiderP1");
                encounter.opponentTurnPlan = EncounterBuilder.BuildOpponentTurnPlan(encounter.Blueprint, nodeData.difficulty + RunState.Run.DifficultyModifier, true);
                // Uses the same node-difficulty-only threshold as the magma boss. Egg Sack takes
                // the first opponent slot and Pillar takes the last.
                if (nodeData.difficulty >= 15)
                {
                    EncounterData.StartCondition startCondition = new EncounterData.StartCondition();
                    startCondition.cardsInOpponentSlots[0] = CardLoader.GetCardByName("dordeBex_Egg Sack");
                    startCondition.cardsInOpponentSlots[startCondition.cardsInOpponentSlots.Length - 1] = CardLoader.GetCardByName("dordeBex_Pillar");
                    encounter.startConditions.Add(startCondition);
                }

                return encounter;
            }

            public override IEnumerator OpponentCombatEnd()
            {
                yield break;
            }

            public override IEnumerator OpponentLifeLost()
            {
                yield break;
            }

            /// <summary>
            /// After the one-time warning, picks a random player card that does not yet have the
            /// GiveSpiderInside ability. It strips that card's other abilities, gives it the spider
            /// ability and makes its portrait glow. Cards that already have the ability are
            /// filtered out, so a card is not picked again on later turns.
            /// </summary>
            public override IEnumerator PlayerUpkeep()
            {
                if (!bittenOnce)
                {
                    bittenOnce = true;
                    yield return TextDisplayer.Instance.ShowUntilInput("<color=#32CD32>A spider's bite always strikes when least expected...</color>");
                }
                
                // The seed is the save's current random seed plus the turn number. Within one run
                // the pick depends on the turn and on which slots qualify, so each turn can land
                // differently.
                var randomSeed = SaveManager.SaveFile.GetCurrentRandomSeed() + TurnManager.Instance.TurnNumber;
                // Keeps only occupied slots whose card lacks the spider ability. If no slot is
                // left, the branch below is skipped and nothing happens this turn.
                List<CardSlot> slotsWithCards = BoardManager.Instance.PlayerSlotsCopy.FindAll(x => x.Card != null && !x.Card.HasAbility(Sigils.GiveSpiderInside.ability));
                if (slotsWithCards.Count > 0)
                {
                    // The random index falls within the candidate list, so with one candidate that
                    // slot is the one picked.
                    var target = slotsWithCards[SeededRandom.Range(0, slotsWithCards.Count, randomSeed)];
                    target.Card.Anim.PlayTransformAnimation();

                    // The negation list gathers abilities from every temporary mod and from the
                    // card's base info. The spider ability is taken out of that list and then
                    // added, so it is the ability this mod grants.
                    CardModificationInfo mod = new CardModificationInfo();
                    mod.negateAbilities = new List<Ability>();
                    foreach (var item in target.Card.TemporaryMods)
                    {
                        mod.negateAbilities.AddRange(item.abilities);
                    }
                    mod.negateAbilities.AddRange(target.Card.Info.Abilities);
                    mod.negateAbilities.Remove(Sigils.GiveSpiderInside.ability);
                    mod.abilities.Add(Sigils.GiveSpiderInside.ability);
                    // The mod is flagged as a merge mod and tagged with a singleton id that
                    // identifies it as the parasite change.
                    mod.fromCardMerge = true;
                    mod.singletonId = "bitty_parasitized";

                    target.Card.AddTemporaryMod(mod);

                    // Only cards whose emission is not already enabled get the forced emissive
                    // portrait and the lime-green glow, so a card that already glows keeps its
                    // colour.
                    if (!CardDisplayer3D.EmissionEnabledForCard(target.Card.renderInfo, target.Card))
                    {
                        target.Card.RenderInfo.forceEmissivePortrait = true;
                        target.Card.StatsLayer.SetEmissionColor(GameColors.Instance.brightLimeGreen);
                    }

                    // Called after the mod is added and the emission is set, so the card's display
                    // reflects both changes.
                    target.Card.OnStatsChanged();
                }
                
            }
        }

        /// <summary>
        /// The spider boss opponent. It plays an intro without a mask, takes parasitized cards from
        /// the player at the phase change, switches to the phase-two blueprint and turns the table
        /// purple while its scene effects are shown.
        /// </summary>
        public class SpiderBossOpponent : Part1BossOpponent
        {
            public override string DefeatedPlayerDialogue => "<color=#32CD32>Sleep tight...</color>";
            public override bool GiveCurrencyOnDefeat => true;
            public override Color InteractablesGlowColor => GameColors.Instance.brightBlue;

            /// <summary>
            /// Like the magma registration, this reads the sequencer's Id and so forces the spider
            /// sequencer's static registration first.
            /// </summary>
            public static readonly OpponentManager.FullOpponent FullOpponent = OpponentManager.Add(Plugin.PluginGuid, nameof(SpiderBossOpponent), SpiderBossSpecialBattleSequencer.FullSequencer.Id, typeof(SpiderBossOpponent));

            /// <summary>
            /// Follows the same order as the magma intro: fade, base intro, pre-intro dialogue,
            /// spider music, head tilt, face zoom, main dialogue, then unlocking the view. There is
            /// no mask and no boss behaviour.
            /// </summary>
            public override IEnumerator IntroSequence(EncounterData encounter)
            {
                AudioController.Instance.FadeOutLoop(0.75f, new int[0]);
                yield return base.IntroSequence(encounter);
                yield return new WaitForSeconds(0.75f);
                ViewManager.Instance.SwitchToView(View.Board, false, true);
                yield return new WaitForSeconds(0.25f);

                yield return TextDisplayer.Instance.PlayDialogueEvent("SpiderBossPreIntro_bitty", TextDisplayer.MessageAdvanceMode.Input, TextDisplayer.EventIntersectMode.Wait, null, null);
                
                yield return new WaitForSeconds(0.15f);
                AudioController.Instance.SetLoopAndPlay("calnerio.inscryption.regions_spiderboss_loop.ogg", 0, true, true);
                AudioController.Instance.SetLoopVolume(0f, 4f, AudioController.FadeType.LINEAR_TO_TARGET, true);
                yield return new WaitForSeconds(1.50f);
                OpponentAnimationController.Instance.SetHeadTilt(5f, 1.5f, 0.1f);
                yield return FaceZoomSequence();

                yield return TextDisplayer.Instance.PlayDialogueEvent("SpiderBossIntro_bitty", TextDisplayer.MessageAdvanceMode.Input, TextDisplayer.EventIntersectMode.Wait, null, null);

                ViewManager.Instance.SwitchToView(View.Board, false, false);
                ViewManager.Instance.Controller.LockState = ViewLockState.Unlocked;
                yield return new WaitForSeconds(0.25f);
            }

            /// <summary>
            /// Takes the same glitch check and the same lock, sequence and replan path as the magma
            /// boss, but runs the parasite steal and loads the "bit_SpiderP2" blueprint.
            /// </summary>
            public override IEnumerator StartNewPhaseSequence()
            {
                if (base.HasGrizzlyGlitchPhase(0))
                {
                    yield return base.GrizzlyGlitchSequence();
                }
                else
                {
                    ViewManager.Instance.Controller.LockState = ViewLockState.Locked;
                    yield return ParasiteStealSequence();
                    this.Blueprint = EncounterHelper.GetBlueprintData("bit_SpiderP2");
                    int difficulty = 0;
                    if (TurnManager.Instance.BattleNodeData != null)
                    {
                        difficulty = TurnManager.Instance.BattleNodeData.difficulty + RunState.Run.DifficultyModifier;
                    }
                    List<List<CardInfo>> plan = EncounterBuilder.BuildOpponentTurnPlan(this.Blueprint, difficulty, false);
                    base.ReplaceAndAppendTurnPlan(plan);
                    yield return this.QueueNewCards(true, true);
                    ViewManager.Instance.Controller.LockState = ViewLockState.Unlocked;
                }
            }

            private IEnumerator ParasiteStealSequence()
            {
                // Gathers player cards that have the spider ability or are named
                // "dordeBex_Spiderling". The query is copied into a list before the loop, so the
                // cards that StealCard moves to the other side do not change what is being
                // iterated.
                List<PlayableCard> parasitedCards = new List<PlayableCard>(BoardManager.Instance.GetPlayerCards().Where(x => x.HasAbility(Sigils.GiveSpiderInside.ability) || x.Info.name == "dordeBex_Spiderling"));
                if (parasitedCards.Count > 0)
                {
                    // The two taunts play only when at least one card will be stolen. An empty
                    // list gets the single line in the else branch instead.
                    yield return TextDisplayer.Instance.ShowUntilInput("<color=#32CD32>You may claim those are your cards...</color>");
                    yield return TextDisplayer.Instance.ShowUntilInput("<color=#32CD32>But the spiders inside them are MINE!</color>");
                    foreach (PlayableCard card in parasitedCards)
                    {
                        yield return StealCard(card);
                    }
                }
                else
                {
                    yield return TextDisplayer.Instance.ShowUntilInput("<color=#32CD32>A shame... There's none of my spiders on your side...</color>");
                }
            }

            /// <summary>
            /// Does nothing when given null. Otherwise it clears the opposing slot by returning its
            /// card to the queue, marks the card as hooked and switches it to the opponent. It then
            /// flips the card around and moves it into the slot facing its old one.
            /// </summary>
            public IEnumerator StealCard(PlayableCard playableCard)
            {
                if (playableCard != null)
                {
                    ViewManager.Instance.SwitchToView(View.Board, false, false);
                    yield return new WaitForSeconds(0.2f);
                    // If the facing slot holds a card, that card goes back to the opponent's
                    // queue, which leaves the slot free for the stolen card.
                    if (playableCard.OpposingCard() != null)
                    {
                        yield return TurnManager.Instance.Opponent.ReturnCardToQueue(playableCard.OpposingCard(), 0.1f);
                    }
                    if (playableCard.Status != null)
                    {
                        // The status flag is set only when the card has a status object.
                        playableCard.Status.anglerHooked = true;
                    }
                    playableCard.SetIsOpponentCard(true);
                    // Adding -180 degrees on z turns the card around so that it faces the player
                    // from the opponent's side.
                    playableCard.transform.eulerAngles += new Vector3(0f, 0f, -180f);

                    var cardSlot = playableCard.slot;
                    // Moves whatever card now occupies the card's original slot into the facing
                    // slot, which the earlier return left open.
                    yield return BoardManager.Instance.AssignCardToSlot(cardSlot.Card, cardSlot.opposingSlot, 0.1f, null, true);
                    yield return new WaitForSeconds(0.25f);
                }
            }

            /// <summary>
            /// Uses the same structure and undo steps as the magma version, with a purple, fuchsia
            /// and dark purple palette and purple fog at half alpha.
            /// </summary>
            public override void SetSceneEffectsShown(bool showEffects)
            {
                if (showEffects)
                {
                    LeshyAnimationController.Instance.SetHairColor(Color.black);
                    LeshyAnimationController.Instance.SetEyesAnimated(true);
                    Tween.Rotate(ExplorableAreaManager.Instance.HangingLight.transform, new Vector3(150f, 0f, 0f), Space.World, 25, 0f, Tween.EaseInOut, Tween.LoopType.PingPong, null, null, true);
                    ExplorableAreaManager.Instance.SetHangingLightIntensity(10f);
                    ExplorableAreaManager.Instance.SetHangingLightCookie(ResourceBank.Get<Texture>("Art/Effects/WavesTextureCube"));
                    Color fogColor = GameColors.Instance.purple;
                    fogColor.a = 0.5f;
                    TableVisualEffectsManager.Instance.ChangeTableColors(GameColors.Instance.purple, GameColors.Instance.fuschia, this.InteractablesGlowColor, fogColor, GameColors.Instance.darkPurple, this.InteractablesGlowColor, GameColors.Instance.gray, GameColors.Instance.gray, GameColors.Instance.lightGray);
                }
                else
                {
                    LeshyAnimationController.Instance.ResetHairColor();
                    Tween.Cancel(ExplorableAreaManager.Instance.HangingLight.transform.GetInstanceID());
                    ExplorableAreaManager.Instance.ResetHangingLightIntensity();
                    ExplorableAreaManager.Instance.ClearHangingLightCookie();
                    TableVisualEffectsManager.Instance.ResetTableColors();
                    OpponentAnimationController.Instance.ResetHeadTilt(0.2f);
                }
            }

            
        }



        /// <summary>
        /// Registers four encounter blueprints, two phases for each boss, reusing the same local
        /// variables for each block. When arachnid is true, the spider blueprints use the Arachnid
        /// tribe from NevernamedsTribes instead of Insect.
        /// </summary>
        public static void AddBossBlueprints(bool arachnid = false)
        {
            List<Tribe> tribes = new List<Tribe>();
            List<CardInfo> cardPool = new List<CardInfo>();
            // Each inner list is one turn of the plan, holding the cards queued that turn. An
            // empty inner list queues nothing that turn.
            List<List<EncounterBlueprintData.CardBlueprint>> bossBlueprints = new List<List<EncounterBlueprintData.CardBlueprint>>();
            List<Ability> requirements = new List<Ability>();
            bool blockable = true;
            EncounterBlueprintData bossData = new EncounterBlueprintData();



            tribes = new List<Tribe>() { Tribe.Reptile };
            cardPool = new List<CardInfo>();
            // The phase-one pool is every card returned by Cards.GetAllMagmaCards.
            cardPool.AddRange(Cards.GetAllMagmaCards());
            bossBlueprints = new List<List<EncounterBlueprintData.CardBlueprint>>
            {
                
                new List<EncounterBlueprintData.CardBlueprint>
                {
                    // In a replacement entry, the base card is used below difficultyReq and the
                    // replacement at or above it. Here the Drake is used at difficulty 13 and the
                    // Hellhound at 14.
                    new EncounterBlueprintData.CardBlueprint
                    {
                        card = CardLoader.GetCardByName("dordeBex_Drake"),
                        difficultyReplace = true,
                        difficultyReq = 14,
                        replacement = CardLoader.GetCardByName("dordeBex_Hellhound")
                    },
                    new EncounterBlueprintData.CardBlueprint
                    {
                        card = CardLoader.GetCardByName("Trap"),
                        difficultyReplace = true,
                        difficultyReq = 14,
                        replacement = CardLoader.GetCardByName("TrapFrog")
                    }
                },

                new List<EncounterBlueprintData.CardBlueprint>
                {
                    new EncounterBlueprintData.CardBlueprint
                    {
                        // minDifficulty gates the entry itself. At difficulty 7 this turn queues
                        // nothing, and from 8 on it queues a Salamander.
                        card = CardLoader.GetCardByName("dordeBex_Salamander"),
                        minDifficulty = 8
                    }
                },

                new List<EncounterBlueprintData.CardBlueprint>
                {
                    new EncounterBlueprintData.CardBlueprint
                    {
                        // The two entries gate and upgrade independently. At difficulty 6 only the
                        // Trap appears, at 10 a Salamander and a TrapFrog appear, and at 14 a
                        // Hellhound and a TrapFrog appear.
                        card = CardLoader.GetCardByName("dordeBex_Salamander"),

                        difficultyReplace = true,
                        minDifficulty = 8,
                        difficultyReq = 14,
                        replacement = CardLoader.GetCardByName("dordeBex_Hellhound")
                    },
                    new EncounterBlueprintData.CardBlueprint
                    {
                        card = CardLoader.GetCardByName("Trap"),
                        difficultyReplace = true,
                        minDifficulty = 4,
                        difficultyReq = 8,
                        replacement = CardLoader.GetCardByName("TrapFrog")
                    }
                },

                new List<EncounterBlueprintData.CardBlueprint>
                {
                    new EncounterBlueprintData.CardBlueprint
                    {
                        // The Shackle entry has no conditions, so it appears at every difficulty.
                        // The Salamander becomes a Drake from 8.
                        card = CardLoader.GetCardByName("dordeBex_Salamander"),
                        difficultyReplace = true,
                        difficultyReq = 8,
                        replacement = CardLoader.GetCardByName("dordeBex_Drake")
                    },
                    new EncounterBlueprintData.CardBlueprint
                    {
                        card = CardLoader.GetCardByName("dordeBex_Shackle")
                    }
                },

                new List<EncounterBlueprintData.CardBlueprint>{},

                new List<EncounterBlueprintData.CardBlueprint>
                {
                    new EncounterBlueprintData.CardBlueprint
                    {
                        card = CardLoader.GetCardByName("dordeBex_Salamander"),
                        difficultyReplace = true,
                        difficultyReq = 14,
                        replacement = CardLoader.GetCardByName("dordeBex_Drake")
                    }
                },

                new List<EncounterBlueprintData.CardBlueprint>{},

                new List<EncounterBlueprintData.CardBlueprint>
                {
                    new EncounterBlueprintData.CardBlueprint
                    {
                        card = CardLoader.GetCardByName("dordeBex_Salamander"),
                    }
                }
            };
            requirements = new List<Ability>() { (Ability)18 };
            blockable = true;
            // The name passed here is the one BuildCustomEncounter looks up. Renaming it on one
            // side alone breaks the lookup.
            bossData = EncounterHelper.BuildBlueprint("bit_MartelP1", tribes, requirements, blockable, 0, 20, cardPool, bossBlueprints);
            // Registered right away, before the variables are reassigned for the next blueprint.
            EncounterManager.Add(bossData);

            tribes = new List<Tribe>() { Tribe.Reptile };
            cardPool = new List<CardInfo>();
            cardPool.AddRange(Cards.GetAllMagmaCards());
            // Phase two of the magma boss, which StartNewPhaseSequence loads after the forge
            // sequence.
            bossBlueprints = new List<List<EncounterBlueprintData.CardBlueprint>>
            {

                new List<EncounterBlueprintData.CardBlueprint>
                {
                    new EncounterBlueprintData.CardBlueprint
                    {
                        card = CardLoader.GetCardByName("SquidCards"),
                    }
                },

                new List<EncounterBlueprintData.CardBlueprint>
                {
                    new EncounterBlueprintData.CardBlueprint
                    {
                        // The single Hellhound becomes a Turtle Rock at difficulty 14.
                        card = CardLoader.GetCardByName("dordeBex_Hellhound"),

                        difficultyReplace = true,
                        difficultyReq = 14,
                        replacement = CardLoader.GetCardByName("dordeBex_Turtle Rock")
                    }
                },

                new List<EncounterBlueprintData.CardBlueprint>
                {
                    new EncounterBlueprintData.CardBlueprint
                    {
                        // Both entries on this turn have no conditions, so both cards appear at
                        // any difficulty.
                        card = CardLoader.GetCardByName("TrapFrog")
                    },
                    new EncounterBlueprintData.CardBlueprint
                    {
                        card = CardLoader.GetCardByName("SquidCards")
                    }
                },

                new List<EncounterBlueprintData.CardBlueprint>{},

                new List<EncounterBlueprintData.CardBlueprint>
                {
                    new EncounterBlueprintData.CardBlueprint
                    {
                        card = CardLoader.GetCardByName("dordeBex_Salamander")
                    }
                },

                new List<EncounterBlueprintData.CardBlueprint>{},

                new List<EncounterBlueprintData.CardBlueprint>
                {
                    new EncounterBlueprintData.CardBlueprint
                    {
                        card = CardLoader.GetCardByName("Trap")
                    }
                },

                new List<EncounterBlueprintData.CardBlueprint>{},

                new List<EncounterBlueprintData.CardBlueprint>
                {
                    new EncounterBlueprintData.CardBlueprint
                    {
                        card = CardLoader.GetCardByName("dordeBex_Salamander")
                    }
                }
            };
            requirements = new List<Ability>() { (Ability)18 };
            blockable = true;
            // The name must match the one StartNewPhaseSequence of the magma opponent looks up.
            bossData = EncounterHelper.BuildBlueprint("bit_MartelP2", tribes, requirements, blockable, 0, 20, cardPool, bossBlueprints);
            EncounterManager.Add(bossData);




            tribes = new List<Tribe>() { Tribe.Insect };
            // The Insect tribe is replaced, not added to, when arachnid is set.
            if (arachnid) tribes = new List<Tribe>() { NevernamedsTribes.Arachnid };

            cardPool = new List<CardInfo>()
                {
                    CardLoader.GetCardByName("Maggots"),
                    CardLoader.GetCardByName("Mantis"),
                    CardLoader.GetCardByName("Bullfrog"),
                };
            // The pool combines three named base cards with every card from
            // Cards.GetAllInfestedCards.
            cardPool.AddRange(Cards.GetAllInfestedCards());
            // The power-level filter applies to the whole pool, including the three named cards,
            // so any of them with a power level above 2 is dropped.
            cardPool.RemoveAll((CardInfo x) => x.PowerLevel > 2);

            bossBlueprints = new List<List<EncounterBlueprintData.CardBlueprint>>
            {

                new List<EncounterBlueprintData.CardBlueprint>
                {
                    new EncounterBlueprintData.CardBlueprint
                    {
                        // The Mother Spider has no conditions. The Spiderling beside it becomes a
                        // Parasitic Spider at difficulty 14.
                        card = CardLoader.GetCardByName("dordeBex_Mother Spider")
                    },

                    new EncounterBlueprintData.CardBlueprint
                    {
                        card = CardLoader.GetCardByName("dordeBex_Spiderling"),

                        difficultyReplace = true,
                        difficultyReq = 14,
                        replacement = CardLoader.GetCardByName("dordeBex_Parasitic Spider")
                    },
                },

                new List<EncounterBlueprintData.CardBlueprint>
                {
                    new EncounterBlueprintData.CardBlueprint
                    {
                        // Appears only from difficulty 8.
                        card = CardLoader.GetCardByName("dordeBex_Parasitic Spider"),

                        minDifficulty = 8
                    },
                },

                new List<EncounterBlueprintData.CardBlueprint>
                {
                    new EncounterBlueprintData.CardBlueprint
                    {
                        // Two Parasitic Spider entries with different rules. At difficulty 6 the
                        // second alone appears; at 9 the first is a Parasitic Spider and the
                        // second a Night Mare; at 14 they are a Mother Spider and a Night Mare.
                        card = CardLoader.GetCardByName("dordeBex_Parasitic Spider"),

                        difficultyReplace = true,
                        minDifficulty = 8,
                        difficultyReq = 14,
                        replacement = CardLoader.GetCardByName("dordeBex_Mother Spider")
                    },

                    new EncounterBlueprintData.CardBlueprint
                    {
                        card = CardLoader.GetCardByName("dordeBex_Parasitic Spider"),

                        difficultyReplace = true,
                        minDifficulty = 4,
                        difficultyReq = 8,
                        replacement = CardLoader.GetCardByName("dordeBex_Night Mare")
                    },
                },

                new List<EncounterBlueprintData.CardBlueprint>
                {
                    new EncounterBlueprintData.CardBlueprint
                    {
                        // The first entry becomes a Mother Spider from 8, and the second stays a
                        // Parasitic Spider at every difficulty.
                        card = CardLoader.GetCardByName("dordeBex_Parasitic Spider"),

                        difficultyReplace = true,
                        difficultyReq = 8,
                        replacement = CardLoader.GetCardByName("dordeBex_Mother Spider")
                    },

                    new EncounterBlueprintData.CardBlueprint
                    {
                        card = CardLoader.GetCardByName("dordeBex_Parasitic Spider"),
                    }
                },

                new List<EncounterBlueprintData.CardBlueprint>{},

                new List<EncounterBlueprintData.CardBlueprint>
                {
                    new EncounterBlueprintData.CardBlueprint
                    {
                        card = CardLoader.GetCardByName("dordeBex_Parasitic Spider"),

                        difficultyReplace = true,
                        difficultyReq = 14,
                        replacement = CardLoader.GetCardByName("dordeBex_Mother Spider")
                    }
                },

                new List<EncounterBlueprintData.CardBlueprint>{},

                new List<EncounterBlueprintData.CardBlueprint>
                {
                    new EncounterBlueprintData.CardBlueprint
                    {
                        card = CardLoader.GetCardByName("dordeBex_Parasitic Spider")
                    }
                }
            };
            requirements = new List<Ability>() { (Ability)18 };
            blockable = true;
            // The name must match the one the spider sequencer's BuildCustomEncounter looks up.
            bossData = EncounterHelper.BuildBlueprint("bit_SpiderP1", tribes, requirements, blockable, 0, 20, cardPool, bossBlueprints);
            EncounterManager.Add(bossData);


            tribes = new List<Tribe>() { Tribe.Insect };
            // Follows the same tribe rule as phase one, so both spider phases share a tribe.
            if (arachnid) tribes = new List<Tribe>() { NevernamedsTribes.Arachnid }; 

            cardPool = new List<CardInfo>()
                {
                    CardLoader.GetCardByName("Maggots"),
                    CardLoader.GetCardByName("Mantis"),
                    CardLoader.GetCardByName("Bullfrog"),
                };
            cardPool.AddRange(Cards.GetAllInfestedCards());
            // The same filter as phase one, so both spider phases draw from the same pool.
            cardPool.RemoveAll((CardInfo x) => x.PowerLevel > 2);

            bossBlueprints = new List<List<EncounterBlueprintData.CardBlueprint>>
            {

                new List<EncounterBlueprintData.CardBlueprint>
                {
                    new EncounterBlueprintData.CardBlueprint
                    {
                        card = CardLoader.GetCardByName("dordeBex_Mother Spider")
                    }
                },

                new List<EncounterBlueprintData.CardBlueprint>
                {
                    new EncounterBlueprintData.CardBlueprint
                    {
                        // The Wolf Spider becomes a Giant Centipede at difficulty 14.
                        card = CardLoader.GetCardByName("dordeBex_Wolf Spider"),

                        difficultyReplace = true,
                        difficultyReq = 14,
                        replacement = CardLoader.GetCardByName("dordeBex_Giant Centipede")
                    }
                },

                new List<EncounterBlueprintData.CardBlueprint>
                {
                    new EncounterBlueprintData.CardBlueprint
                    {
                        card = CardLoader.GetCardByName("dordeBex_Night Mare")
                    },

                    new EncounterBlueprintData.CardBlueprint
                    {
                        card = CardLoader.GetCardByName("dordeBex_Mother Spider")
                    }
                },

                new List<EncounterBlueprintData.CardBlueprint>{},

                new List<EncounterBlueprintData.CardBlueprint>
                {
                    new EncounterBlueprintData.CardBlueprint
                    {
                        card = CardLoader.GetCardByName("dordeBex_Parasitic Spider")
                    }
                },

                new List<EncounterBlueprintData.CardBlueprint>{},

                new List<EncounterBlueprintData.CardBlueprint>
                {
                    new EncounterBlueprintData.CardBlueprint
                    {
                        card = CardLoader.GetCardByName("dordeBex_Night Mare")
                    }
                },

                new List<EncounterBlueprintData.CardBlueprint>{},

                new List<EncounterBlueprintData.CardBlueprint>
                {
                    new EncounterBlueprintData.CardBlueprint
                    {
                        card = CardLoader.GetCardByName("dordeBex_Parasitic Spider")
                    }
                }
            };
            requirements = new List<Ability>() { (Ability)18 };
            blockable = true;
            // The name must match the one SpiderBossOpponent.StartNewPhaseSequence looks up.
            bossData = EncounterHelper.BuildBlueprint("bit_SpiderP2", tribes, requirements, blockable, 0, 20, cardPool, bossBlueprints);
            EncounterManager.Add(bossData);

        }


        /// <summary>
        /// Builds the map node data for each boss and registers each sequencer and opponent type
        /// with four animated node textures. The returned ids go into Plugin fields, which the
        /// BossType overrides read later.
        /// </summary>
        public static void AddBossNodes()
        {
            // The node reads the ids of the static FullOpponent and FullSequencer, so building it
            // triggers both static registrations if they have not run yet. Both bosses share the
            // position (0.5, 0.86).
            Plugin.magmaBossNode = new BossBattleNodeData()
            {
                bossType = MagmaBossOpponent.FullOpponent.Id,
                specialBattleId = MagmaBossSpecialBattleSequencer.FullSequencer.Id,
                position = new Vector2(0.5f, .86f)
            };

            var seqType = typeof(MagmaBossSpecialBattleSequencer);
            var opponentType = typeof(MagmaBossOpponent);

            // The sequencer type is registered under its type name, and the returned id is stored
            // in Plugin.MagmaBossBattleSequencer.
            var seq = SpecialSequenceManager.Add(Plugin.PluginGuid, seqType.Name, seqType);
            Plugin.MagmaBossBattleSequencer = seq.Id;
            // The textures are loaded by name through Tools.LoadTexture and passed in this order
            // as the node's animation frames.
            var op = OpponentManager.Add(Plugin.PluginGuid, opponentType.Name, seq.Id, opponentType, new List<Texture2D>
            {
                Tools.LoadTexture("animated_bossnode_magma_1"),
                Tools.LoadTexture("animated_bossnode_magma_2"),
                Tools.LoadTexture("animated_bossnode_magma_3"),
                Tools.LoadTexture("animated_bossnode_magma_4")
            });
            // This value is what MagmaBossSpecialBattleSequencer.BossType returns, so that
            // property relies on this assignment.
            Plugin.MagmaBoss = op.Id;

            Plugin.spiderBossNode = new BossBattleNodeData()
            {
                bossType = SpiderBossOpponent.FullOpponent.Id,
                specialBattleId = SpiderBossSpecialBattleSequencer.FullSequencer.Id,
                position = new Vector2(0.5f, .86f)
            };

            var seqType2 = typeof(SpiderBossSpecialBattleSequencer);
            var opponentType2 = typeof(SpiderBossOpponent);

            // Mirrors the magma registration and stores the id in
            // Plugin.SpiderBossBattleSequencer.
            var seq2 = SpecialSequenceManager.Add(Plugin.PluginGuid, seqType2.Name, seqType2);
            Plugin.SpiderBossBattleSequencer = seq2.Id;
            var op2 = OpponentManager.Add(Plugin.PluginGuid, opponentType2.Name, seq2.Id, opponentType2, new List<Texture2D>
            {
                Tools.LoadTexture("animated_bossnode_magma_1"),
                Tools.LoadTexture("animated_bossnode_magma_2"),
                Tools.LoadTexture("animated_bossnode_magma_3"),
                Tools.LoadTexture("animated_bossnode_magma_4")
            });
            // This value is what SpiderBossSpecialBattleSequencer.BossType returns.
            Plugin.SpiderBoss = op2.Id;
        }

    }
}
