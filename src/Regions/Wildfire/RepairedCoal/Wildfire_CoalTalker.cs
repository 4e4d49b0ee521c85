/*
 * Builds the coal character's animated portrait and dialogue, then registers its talking-card
 * behaviour. Init loads the portrait prefab from Plugin's asset bundle and attaches the
 * CharacterFace, eye and mouth components. It fills a Neutral and an Anguish sprite set and sets
 * the voice, blink rate and render layers. It then generates every dialogue event that
 * CustomCoalTalker names by string. Last, it adds CustomCoalTalker as a special triggered ability
 * and keeps the returned Id. Face and ability are static fields that only Init assigns, so Init
 * must run before either is read.
 */
using DiskCardGame;
using HarmonyLib;
using InscryptionAPI.Card;
using InscryptionAPI.Guid;
using InscryptionAPI.Helpers;
using System.Collections.Generic;
using TalkingCardUtility;
using UnityEngine;

namespace LanveNex
{
    static class TalkingCardCoal
    {
        /// <summary>
        /// Holds the portrait prefab loaded from the bundle, with the CharacterFace, eye and mouth
        /// components added to that same loaded object by Init.
        /// </summary>
        public static GameObject Face;

        /// <summary>
        /// Holds the Id returned when CustomCoalTalker is registered at the end of Init; it keeps
        /// its default value until Init finishes.
        /// </summary>
        public static SpecialTriggeredAbility ability;

        /// <summary> 
        /// This initializes the compotents and dialogue of the character face
        /// </summary>
        public static void Init()
        {
            // Create a GameObject for the face from the talking cards bundle
            // This is set up with all the components required except the CharacterFace component itself
            // As well as any other components you may need

            Face = Plugin.talkingCardsBundle.LoadAsset<GameObject>("CoalPortrait");
            // Add the CharacterFace component to the Face and set up its attributes
            CharacterFace characterFace = Face.AddComponent<CharacterFace>();

            // Get the animator component from the bundle
            characterFace.anim = Face.transform.Find("Anim").GetComponent<Animator>();

            // Eyes and mouth have already been set up with components, but do require the CharacterEyes and CharacterMouth components respectively
            characterFace.eyes = Face.transform.Find("Anim/Body/Eyes").gameObject.AddComponent<CharacterEyes>();
            // Each Find path must exist in the prefab. Find returns null for a missing child, and
            // the chained GetComponent or gameObject access would then throw and stop Init.
            characterFace.mouth = Face.transform.Find("Anim/Body/Mouth").gameObject.AddComponent<CharacterMouth>();
            // The SpriteRenderer on Body supplies the base face sprite, which both emotion sets
            // copy below.
            characterFace.face = Face.transform.Find("Anim/Body").GetComponent<SpriteRenderer>();

            // Assign the required emotion sprites for the character, utilizing TextureHelper.ConvertTexture for file paths
            characterFace.emotionSprites = new List<CharacterFace.EmotionSprites>
            {
                new CharacterFace.EmotionSprites
                {
                    // Neutral reuses the sprites already on the prefab for the face, the open eyes
                    // and the closed mouth, and loads textures for the rest. Every loaded texture
                    // is converted with a pivot of (0.5, 0), the bottom centre. Anguish shares the
                    // face, the eyes and their emission sprites but uses sad variants for both
                    // mouth sprites. Only these two emotions are defined, so every event below
                    // uses Neutral or Anguish.
                    emotion = Emotion.Neutral,
                    face = characterFace.face.sprite,
                    eyesOpen = characterFace.eyes.GetComponent<SpriteRenderer>().sprite,
                    mouthClosed = characterFace.mouth.GetComponent<SpriteRenderer>().sprite,
                    eyesClosed = TextureHelper.ConvertTexture(Tools.LoadTexture("talkingcard_coal_eyes_blink"), new Vector2(0.5f, 0)),
                    eyesOpenEmission = TextureHelper.ConvertTexture(Tools.LoadTexture("talkingcard_coal_eyes_emission"), new Vector2(0.5f, 0)),
                    eyesClosedEmission = TextureHelper.ConvertTexture(Tools.LoadTexture("talkingcard_coal_eyes_blink_emission"), new Vector2(0.5f, 0)),
                    mouthOpen = TextureHelper.ConvertTexture(Tools.LoadTexture("talkingcard_coal_mouth"), new Vector2(0.5f, 0)),
                },
                new CharacterFace.EmotionSprites
                {
                    emotion = Emotion.Anguish,
                    face = characterFace.face.sprite,
                    eyesOpen = characterFace.eyes.GetComponent<SpriteRenderer>().sprite,
                    mouthClosed = TextureHelper.ConvertTexture(Tools.LoadTexture("talkingcard_coal_mouth_closed_sad"), new Vector2(0.5f, 0)),
                    eyesClosed = TextureHelper.ConvertTexture(Tools.LoadTexture("talkingcard_coal_eyes_blink"), new Vector2(0.5f, 0)),
                    eyesOpenEmission = TextureHelper.ConvertTexture(Tools.LoadTexture("talkingcard_coal_eyes_emission"), new Vector2(0.5f, 0)),
                    eyesClosedEmission = TextureHelper.ConvertTexture(Tools.LoadTexture("talkingcard_coal_eyes_blink_emission"), new Vector2(0.5f, 0)),
                    mouthOpen = TextureHelper.ConvertTexture(Tools.LoadTexture("talkingcard_coal_mouth_sad"), new Vector2(0.5f, 0)),

                }
            };

            // Assign the voice source sound ID and pitch of the card
            // These are from the sounds included 
            characterFace.voiceSoundId = "female1_voice";
            // A pitch of 1.5 plays the female1_voice sound higher than its normal pitch of 1.
            characterFace.voiceSoundPitch = 1.5f;

            // You can also change how often they blink
            characterFace.eyes.blinkRate = 1.0f;

            // You may need to set this gameObjecta nd its children's layer to something. Here is typical code:
            int val = LayerMask.NameToLayer("CardOffscreen");
            // GetComponentsInChildren includes the root's own Transform. By default it skips
            // inactive children, so those keep their original layer.
            foreach (Transform t in Face.GetComponentsInChildren<Transform>())
                t.gameObject.layer = val;
            // The root's layer is also set directly, so it is on CardOffscreen whatever the loop
            // returned.
            Face.layer = val;
            // The null-conditional leaves emissionRenderer null when the eyes have no Emission
            // child, and the next line then skips the layer change.
            characterFace.eyes.emissionRenderer = characterFace.eyes.transform.Find("Emission")?.GetComponent<SpriteRenderer>();
            // This must come after the layer loop. The loop puts every active child, the Emission
            // object included, on CardOffscreen, so running this first would be overwritten.
            if (characterFace.eyes.emissionRenderer != null) characterFace.eyes.emissionRenderer.gameObject.layer = LayerMask.NameToLayer("CardOffscreenEmission");

            // This generates a character dialogue event from a given event name and a series of lines to say
            // For all moments, this generates a series of random lines to say during the event.
            DialogueEventGenerator.GenerateEvent("CustomCoalDrawn", new List<CustomLine> { "AH HA HA!" }, new List<List<CustomLine>>
            {
                new List<CustomLine> { "AH HA HA!" },
                new List<CustomLine> { "IT'S ME!" },
                new List<CustomLine> { "LIGHT, LIGHT!" },
                new List<CustomLine> { "I BURN!" },
                new List<CustomLine> { "I SEE YOU!" },
                new List<CustomLine> { "YES!" }
            }, DialogueEvent.MaxRepeatsBehaviour.Loop, Emotion.Neutral);
            // Besides playing from hand, this event also serves as the drawn fallback. The inner
            // list with four strings is one set whose lines are spoken one after another.
            DialogueEventGenerator.GenerateEvent("CustomCoalPlayed", new List<CustomLine> { "BURN, BURN!" }, new List<List<CustomLine>>
            {
                new List<CustomLine> { "BURN, BURN!" },
                new List<CustomLine> { "DIE, DIE!" },
                new List<CustomLine> { "I BURN SO BRIGHTLY!" },
                new List<CustomLine> { "COAL BOY, AWAY!" },
                new List<CustomLine> { "PERFECT!" },
                new List<CustomLine> { "AHAHAHAH", "AHAHAHAHA", "AHAHAHAHA", "AHAHAHAHA" },
                new List<CustomLine> { "THE BLINDING LIGHT!" },
                new List<CustomLine> { "EVERYONE SHALL KNOW MY PAIN!" }
            }, DialogueEvent.MaxRepeatsBehaviour.Loop, Emotion.Neutral);
            // Anguish makes the sacrifice lines use the sad mouth sprites defined above.
            DialogueEventGenerator.GenerateEvent("CustomCoalSacrificed", new List<CustomLine> { "SO COLD..." }, new List<List<CustomLine>>
            {
                new List<CustomLine> { "DARKNESS..." },
                new List<CustomLine> { "FADING..." },
                new List<CustomLine> { "RELEASE!" },
                new List<CustomLine> { "SO COLD..." }
            }, DialogueEvent.MaxRepeatsBehaviour.Loop, Emotion.Anguish);
            // Used when the card becomes selectable for a positive effect.
            DialogueEventGenerator.GenerateEvent("CustomCoalSelectableGood", new List<CustomLine> { "PICK ME!" }, new List<List<CustomLine>>
            {
                new List<CustomLine> { "BURN, BURN!" },
                new List<CustomLine> { "I WILL SHINE!" },
                new List<CustomLine> { "PICK ME!" },
                new List<CustomLine> { "THE LIGHT BECKONS!" },
                new List<CustomLine> { "ME, ME!" }
            }, DialogueEvent.MaxRepeatsBehaviour.Loop, Emotion.Neutral);
            // Used both for a negative-effect selection and for selection for card removal.
            DialogueEventGenerator.GenerateEvent("CustomCoalSelectableBad", new List<CustomLine> { "SO BRIGHT!" }, new List<List<CustomLine>>
            {
                new List<CustomLine> { "SO BRIGHT!" },
                new List<CustomLine> { "Reminds me of him..." },
                new List<CustomLine> { "NO GOOD FROM DARK!" },
                new List<CustomLine> { "ASHES, LIGHT!" },
                new List<CustomLine> { "PICK ME!" },
                new List<CustomLine> { "THE LIGHT BECKONS!" }
            }, DialogueEvent.MaxRepeatsBehaviour.Loop, Emotion.Neutral);
            // The event for being attacked, also spoken with Anguish.
            DialogueEventGenerator.GenerateEvent("CustomCoalHurt", new List<CustomLine> { "THE FLAMES!" }, new List<List<CustomLine>>
            {
                new List<CustomLine> { "THE FLAMES!" },
                new List<CustomLine> { "IT HURTS!" },
                new List<CustomLine> { "DARKNESS, DARKNESS!" },
                new List<CustomLine> { "I'M BURNING!" },
                new List<CustomLine> { "DOOM APPROACHES..." },
            }, DialogueEvent.MaxRepeatsBehaviour.Loop, Emotion.Anguish);
            // Used when the card is selected for a card merge.
            DialogueEventGenerator.GenerateEvent("CustomCoalGivenSigil", new List<CustomLine> { "REJOICE!" }, new List<List<CustomLine>>
            {
                new List<CustomLine> { "REJOICE!" },
                new List<CustomLine> { "SO BRIGHT!" },
                new List<CustomLine> { "Ever closer to him..." },
                new List<CustomLine> { "AH HA HA!" },
                new List<CustomLine> { "I TRANSCEND!" },
                new List<CustomLine> { "LIGHT!" },
            }, DialogueEvent.MaxRepeatsBehaviour.Loop, Emotion.Neutral);
            // Used when the card is selected for a deck trial.
            DialogueEventGenerator.GenerateEvent("CustomCoalTrial", new List<CustomLine> { "STARS, HORSESHOES!" }, new List<List<CustomLine>>
            {
                new List<CustomLine> { "STARS, HORSESHOES!" },
                new List<CustomLine> { "TRIAL BY FIRE!" },
                new List<CustomLine> { "DARKNESS HIDING!" },
                new List<CustomLine> { "DID YOU GET IT?" },
            }, DialogueEvent.MaxRepeatsBehaviour.Loop, Emotion.Neutral);
            // Used when the card is discovered during exploration. Its main line does not appear
            // in any of the repeat sets.
            DialogueEventGenerator.GenerateEvent("CustomCoalFind", new List<CustomLine> { "I AM COAL BOY!" }, new List<List<CustomLine>>
            {
                new List<CustomLine> { "BOY OF COAL!" },
                new List<CustomLine> { "YOU!" },
                new List<CustomLine> { "LIGHT! LIGHT!" },
                new List<CustomLine> { "PICK ME!" },
            }, DialogueEvent.MaxRepeatsBehaviour.Loop, Emotion.Neutral);
            // Keyed to ProspectorBoss, and spoken when the card is drawn against that opponent.
            DialogueEventGenerator.GenerateEvent("CustomCoalProspector", new List<CustomLine> { "PICKAXE MAN!" }, new List<List<CustomLine>>
            {
                new List<CustomLine> { "PICKAXE MAN!" },
                new List<CustomLine> { "HE MINES COAL!" },
                new List<CustomLine> { "GOLD SHINES BRIGHTLY!" },
                new List<CustomLine> { "BURN THE DOGS!" },
                new List<CustomLine> { "BOSS TIME!" },
                new List<CustomLine> { "AHAHAHAHAHAHAHAHA!" }
            }, DialogueEvent.MaxRepeatsBehaviour.Loop, Emotion.Neutral);
            // Keyed to AnglerBoss for the drawn-against-boss lookup.
            DialogueEventGenerator.GenerateEvent("CustomCoalAngler", new List<CustomLine> { "FISH MAN!" }, new List<List<CustomLine>>
            {
                new List<CustomLine> { "FISH MAN!" },
                new List<CustomLine> { "BOSS TIME!" },
                new List<CustomLine> { "BUCKETS OF FISH!" },
                new List<CustomLine> { "FIIIISH!" },
                new List<CustomLine> { "SO DARK AND COLD..." }
            }, DialogueEvent.MaxRepeatsBehaviour.Loop, Emotion.Neutral);
            // Keyed to TrapperTraderBoss for the drawn-against-boss lookup.
            DialogueEventGenerator.GenerateEvent("CustomCoalTrapperTrader", new List<CustomLine> { "TWINS?" }, new List<List<CustomLine>>
            {
                new List<CustomLine> { "TWINS?" },
                new List<CustomLine> { "SHINY KNIVES!" },
                new List<CustomLine> { "BOSS TIME!" }
            }, DialogueEvent.MaxRepeatsBehaviour.Loop, Emotion.Neutral);
            // Keyed to LeshyBoss, and the only boss event that uses Anguish.
            DialogueEventGenerator.GenerateEvent("CustomCoalLeshyBoss", new List<CustomLine> { "HIM!" }, new List<List<CustomLine>>
            {
                new List<CustomLine> { "HIM!" },
                new List<CustomLine> { "The moon..." },
                new List<CustomLine> { "EMBODIMENT OF DARKNESS..." },
                new List<CustomLine> { "DARK, DARK!" },
                new List<CustomLine> { "PHANTOMS, DEMONS!" },
                new List<CustomLine> { "MOONLIGHT..." },
                new List<CustomLine> { "TRI CANDLE LIGHT!" },
                new List<CustomLine> { "WHERE'S THE SUN?" }
            }, DialogueEvent.MaxRepeatsBehaviour.Loop, Emotion.Anguish);
            // Keyed to RoyalBoss. The first set splits "HEAVE," and "HO!" into two lines spoken
            // one after the other.
            DialogueEventGenerator.GenerateEvent("CustomCoalRoyal", new List<CustomLine> { "HEAVE,", "HO!" }, new List<List<CustomLine>>
            {
                new List<CustomLine> { "HEAVE,", "HO!" },
                new List<CustomLine> { "GUNPOWDER!" },
                new List<CustomLine> { "TRI CANDLE LIGHT!" },
                new List<CustomLine> { "BOOM!" },
            }, DialogueEvent.MaxRepeatsBehaviour.Loop, Emotion.Neutral);
            DialogueEventGenerator.GenerateEvent("CustomCoalOcean", new List<CustomLine> { "You can't burn water..." }, new List<List<CustomLine>>
            {
                new List<CustomLine> { "CREATE SPARKS!" },
                new List<CustomLine> { "Ignite!" },
                new List<CustomLine> { "BOSS TIME!" },
                new List<CustomLine> { "LIGHT!" },
            }, DialogueEvent.MaxRepeatsBehaviour.Loop, Emotion.Neutral);
            // Keyed through Plugin.MagmaBoss in the CustomCoalTalker dictionary. The ability
            // registration that follows adds CustomCoalTalker under the plugin GUID and stores the
            // Id in ability.
            DialogueEventGenerator.GenerateEvent("CustomCoalMagma", new List<CustomLine> { "MASTER!" }, new List<List<CustomLine>>
            {
                new List<CustomLine> { "MASTER!" },
                new List<CustomLine> { "SO BRIGHT!" },
                new List<CustomLine> { "IT'S HIM! IT'S HIM!" },
                new List<CustomLine> { "BURN! BURN!" },
            }, DialogueEvent.MaxRepeatsBehaviour.Loop, Emotion.Neutral);

            // Add the Ability
            ability = SpecialTriggeredAbilityManager.Add("calnerio.inscryption.regions", "CustomCoalTalker", typeof(CustomCoalTalker)).Id;
        }


    }
}
