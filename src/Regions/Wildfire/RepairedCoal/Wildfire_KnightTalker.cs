/*
 * Loads a portrait prefab from Plugin's talking cards asset bundle and attaches the game's face,
 * eyes and mouth components to its child objects. It then puts the whole hierarchy on the
 * CardOffscreen layer and keeps the result in Face. Init needs Plugin.talkingCardsBundle to be set
 * first.
 */
using DiskCardGame;
using UnityEngine;

namespace LanveNex
{
    static class TalkingCardKnight
    {
        public static GameObject Face;

        /// <summary>
        /// This builds the knight's character face from the talking cards bundle, as TalkingCardCoal does
        /// </summary>
        public static void Init()
        {
            Face = Plugin.talkingCardsBundle.LoadAsset<GameObject>("KnightPortrait");
            CharacterFace characterFace = Face.AddComponent<CharacterFace>();

            characterFace.anim = Face.transform.Find("Anim").GetComponent<Animator>();
            characterFace.eyes = Face.transform.Find("Anim/Body/Eyes").gameObject.AddComponent<CharacterEyes>();
            characterFace.mouth = Face.transform.Find("Anim/Body/Mouth").gameObject.AddComponent<CharacterMouth>();
            characterFace.face = Face.transform.Find("Anim/Body").GetComponent<SpriteRenderer>();

            int val = LayerMask.NameToLayer("CardOffscreen");
            foreach (Transform t in Face.GetComponentsInChildren<Transform>())
                t.gameObject.layer = val;
            Face.layer = val;
            // The eyes' Emission child is optional: without it, emissionRenderer stays null and no
            // emission layer is set.
            characterFace.eyes.emissionRenderer = characterFace.eyes.transform.Find("Emission")?.GetComponent<SpriteRenderer>();
            if (characterFace.eyes.emissionRenderer != null) characterFace.eyes.emissionRenderer.gameObject.layer = LayerMask.NameToLayer("CardOffscreenEmission");
        }
    }
}
