// Stand-in for Cinema Director (the cutscene timeline): a Cutscene's children are track groups,
// their children tracks, their children timeline items, as the Unity editor lays them out. While
// the cutscene plays, each frame advances its running time and fires, once each, every item whose
// fire time it has passed: global events with Trigger(), actor events with Trigger(actor), the
// actor being the Actor of the item's ActorTrackGroup.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace CinemaDirector
{
    /// <summary>Where an item may be placed on the timeline.</summary>
    public enum CutsceneItemGenre
    {
        GlobalItem,
        ActorItem
    }

    /// <summary>Names an item type for the editor's menus (category and label) and the tracks it fits.</summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public class CutsceneItemAttribute : Attribute
    {
        public CutsceneItemAttribute(string category, string label, params CutsceneItemGenre[] genres)
        {
            Category = category;
            Label = label;
            Genres = genres ?? new CutsceneItemGenre[0];
        }

        public string Category { get; private set; }
        public string Label { get; private set; }
        public CutsceneItemGenre[] Genres { get; private set; }
    }

    /// <summary>Something placed on a track at a time.</summary>
    public class TimelineItem : MonoBehaviour
    {
        /// <summary>Seconds from the cutscene's start at which the item fires.</summary>
        public float Firetime;

        /// <summary>The cutscene that holds this item (its nearest ancestor carrying one).</summary>
        public Cutscene Cutscene { get { return GetComponentInParent<Cutscene>(); } }
    }

    /// <summary>An event that concerns the whole scene.</summary>
    public abstract class CinemaGlobalEvent : TimelineItem
    {
        public abstract void Trigger();
    }

    /// <summary>An event that acts on the actor of its track group.</summary>
    public abstract class CinemaActorEvent : TimelineItem
    {
        public abstract void Trigger(GameObject actor);

        /// <summary>The actor track group that holds this item's track.</summary>
        public ActorTrackGroup ActorTrackGroup { get { return GetComponentInParent<ActorTrackGroup>(); } }
    }

    /// <summary>A group of tracks, a child of a cutscene.</summary>
    public class TrackGroup : MonoBehaviour
    {
    }

    /// <summary>A group of tracks that act on one actor.</summary>
    public class ActorTrackGroup : TrackGroup
    {
        /// <summary>The object that the group's actor events act on.</summary>
        public Transform Actor;

        /// <summary>The game's id of the actor.</summary>
        public int ActorID;
    }

    /// <summary>A track of items, a child of a track group.</summary>
    public class TimelineTrack : MonoBehaviour
    {
    }

    /// <summary>A timeline that plays its items in time.</summary>
    public class Cutscene : MonoBehaviour
    {
        public enum CutsceneState
        {
            Inactive,
            Playing,
            Paused,
            Finished
        }

        const float Epsilon = 1e-4f;

        /// <summary>Length of the cutscene in seconds; playing stops there.</summary>
        public float Duration = 30f;

        readonly HashSet<TimelineItem> fired = new HashSet<TimelineItem>();

        /// <summary>Seconds played since the start.</summary>
        public float RunningTime { get; private set; }

        public CutsceneState State { get; private set; }

        /// <summary>Starts from the beginning, or resumes where a pause left it.</summary>
        public void Play()
        {
            if (State == CutsceneState.Playing) return;
            if (State != CutsceneState.Paused)
            {
                RunningTime = 0f;
                fired.Clear();
            }
            State = CutsceneState.Playing;
        }

        /// <summary>Holds the running time until Play is called again.</summary>
        public void Pause()
        {
            if (State == CutsceneState.Playing) State = CutsceneState.Paused;
        }

        void Update()
        {
            if (State != CutsceneState.Playing) return;
            RunningTime = Math.Min(RunningTime + Time.deltaTime, Duration);
            Fire();
            if (State == CutsceneState.Playing && RunningTime >= Duration - Epsilon) State = CutsceneState.Finished;
        }

        void Fire()
        {
            TimelineItem[] due = GetComponentsInChildren<TimelineItem>()
                .Where(i => !fired.Contains(i) && i.Firetime <= RunningTime + Epsilon)
                .OrderBy(i => i.Firetime)
                .ToArray();
            foreach (TimelineItem item in due)
            {
                if (State != CutsceneState.Playing) return;
                fired.Add(item);
                try
                {
                    var global = item as CinemaGlobalEvent;
                    if (global != null) { global.Trigger(); continue; }
                    var actorEvent = item as CinemaActorEvent;
                    if (actorEvent != null)
                    {
                        ActorTrackGroup group = actorEvent.ActorTrackGroup;
                        actorEvent.Trigger(group != null && group.Actor != null ? group.Actor.gameObject : null);
                    }
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
    }
}
