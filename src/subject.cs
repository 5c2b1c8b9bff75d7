/*
 * Keeps a list of audio observers and calls Update on each one, in the order they were attached,
 * when NotifyBus runs. An observer attached twice is notified twice, and Detach removes only the
 * first copy. getObservers returns the live list rather than a copy, and changing the list during
 * NotifyBus makes the foreach throw InvalidOperationException.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

abstract class Subject
{
    private IList<AudioObserver> observers = new List<AudioObserver>();

    protected Subject() { }

    public void Attach(AudioObserver observer)
    {
        observers.Add(observer);
    }

    public void Detach(AudioObserver observer)
    {
        observers.Remove(observer);
    }

    public IList<AudioObserver> getObservers()
    {
        return observers;
    }

    public void NotifyBus()
    {
        foreach(AudioObserver o in observers)
        {
            o.Update();
        }
    }

}
