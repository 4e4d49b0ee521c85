// Stand-in for Pixelplacement's Tween (bundled with the game): a tween sets its end value at once; its completion
// callback runs when the host advances tweens (Tween.Advance), so tweens that start each other never loop inside a call.
using System;
using System.Collections.Generic;
using Pixelplacement.TweenSystem;
using UnityEngine;

namespace Pixelplacement.TweenSystem
{
    public class TweenBase
    {
        public int targetInstanceID;
        public Tween.LoopType loopType;
        public Action completeCallback;
    }
}

namespace Pixelplacement
{
    public static class Tween
    {
        public enum LoopType
        {
            None,
            Loop,
            PingPong
        }

        private static readonly List<TweenBase> running = new List<TweenBase>();

        public static AnimationCurve EaseInOut { get; } = new AnimationCurve();

        public static int RunningCount(int targetInstanceID)
        {
            return running.FindAll(x => x.targetInstanceID == targetInstanceID).Count;
        }

        private static TweenBase Run(int targetInstanceID, LoopType loopType, Action startCallback, Action completeCallback)
        {
            startCallback?.Invoke();
            TweenBase tween = new TweenBase { targetInstanceID = targetInstanceID, loopType = loopType, completeCallback = completeCallback };
            running.Add(tween);
            return tween;
        }

        public static TweenBase ShaderColor(Material target, string propertyName, Color endValue, float duration, float delay, AnimationCurve easeCurve = null, LoopType loop = LoopType.None, Action startCallback = null, Action completeCallback = null, bool obeyTimescale = true)
        {
            // The end color is set at once in this stub, unlike Pixelplacement, where the tween
            // moves the shader color to it over the duration after the delay; duration, delay,
            // curve and timescale go unused here.
            target.SetColor(propertyName, endValue);
            return Run(target.GetInstanceID(), loop, startCallback, completeCallback);
        }

        public static TweenBase Rotate(Transform target, Vector3 amount, Space space, float duration, float delay, AnimationCurve easeCurve = null, LoopType loop = LoopType.None, Action startCallback = null, Action completeCallback = null, bool obeyTimescale = true)
        {
            // This stub leaves the transform as it is, unlike Pixelplacement, which turns it by
            // amount over the duration.
            return Run(target.GetInstanceID(), loop, startCallback, completeCallback);
        }

        // Ends every tween that doesn't loop and runs its completion callback.
        public static void Advance()
        {
            List<TweenBase> finished = running.FindAll(x => x.loopType == LoopType.None);
            running.RemoveAll(finished.Contains);
            finished.ForEach(x => x.completeCallback?.Invoke());
        }

        public static void Stop(int targetInstanceID)
        {
            running.RemoveAll(x => x.targetInstanceID == targetInstanceID);
        }

        public static void Cancel(int targetInstanceID)
        {
            Stop(targetInstanceID);
        }
    }
}
