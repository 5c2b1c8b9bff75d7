using System;
using SharpCore;
using UnityEngine;

namespace ClientCore
{
    /// <summary>Plays an effect from the pool at a place and gives it back when it has played.</summary>
    public static class EffectManager
    {
        private const uint EffectMilliseconds = 600;

        private static void Play(string name, Vector3 position, Action onCompleted)
        {
            GameObject effect = PrefabPoolManager.Singleton.SpawnObject(name, PREFAB_TYPE.EFFECT);
            effect.transform.position = position;
            TimerHeap.AddTimer(EffectMilliseconds, 0, () =>
            {
                if (effect != null)
                    PrefabPoolManager.Singleton.DespawnObject(effect, PREFAB_TYPE.EFFECT);
                if (onCompleted != null)
                    onCompleted();
            });
        }

        /// <summary>The effect of a reward reaching its counter.</summary>
        public static void playEndEffect(Vector3 position, string name, Action onCompleted)
        {
            Play(name, position, onCompleted);
        }

        /// <summary>A cocoon splitting into bees, at position plus offset.</summary>
        public static void playBeesSplitEffect(Vector3 position, Vector3 offset, Action onCompleted)
        {
            Play("E_Bees_Split", position + offset, onCompleted);
        }

        /// <summary>A bee flying off in a direction to a neighbouring cell.</summary>
        public static void playBeesFenlieEffect(Vector3 position, Vector3 offset, Action onCompleted, PIECE_EFFCT_TYPE type)
        {
            Play("E_Bees_" + type, position + offset, onCompleted);
        }
    }
}
