/*
 * Keeps a list of timers, each tagged with a TimerActions key and end time in Unix seconds, and a
 * table of callbacks per key. Once loading finishes and five more seconds pass, a coroutine checks
 * the list every half second. Each timer that has ended is removed and handed to its callback.
 * Callers must register callbacks with SetAction before timers expire, and Add needs
 * SharedData.savedSharedData to exist.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Ixmefen.Utils;

public class TimerManager : Singleton<TimerManager> {
    /// <summary>
    /// Unordered; several timers may share one action unless Set or SetOnce is used.
    /// </summary>
    public List<TimerData> timers;
    private Dictionary<TimerActions, Action<TimerData>> actions;
    private Dictionary<TimerActions, Action<TimerData>> next;
    private Coroutine coroutineUpdateTimers;
    private bool firstRun = false;

    public struct TimerData {
        public TimerActions action;
        public string value;
        public long startTime; //unixTime
        public long endTime;   //unixTime
        public bool probablyClicked;
    }
    
    public enum TimerActions {
        DOOR_HACK,
        GET_UNDOS,
        GET_GIFT,
        GET_HELPCALLBACK
    }
    
    //backgroundTime defined as 5 minutes, if timer ended during this backgroundTime => timer.probablyClicked = true
    void Awake() {
        // timers is created here, so other components must not call Set, Get or Clear before this
        // Awake has run.
        actions = new Dictionary<TimerActions, Action<TimerData>>();
        timers = new List<TimerData>();
        coroutineUpdateTimers = StartCoroutine(CoroutineUpdateTimers());
    }
    
    public void DestroyUpdateTimers() {
        if (coroutineUpdateTimers != null) {
            StopCoroutine(coroutineUpdateTimers);
        }
    }

    IEnumerator CoroutineUpdateTimers() {
        WaitForSeconds updateRate = new WaitForSeconds(0.5f);
        while (SharedData.loading) {
            yield return null;
        } 

        yield return new WaitForSeconds(5);
        // Marks only the first check after loading. Timers that ended while the game was away are
        // found in this pass.
        firstRun = true;

        while (true) {
            ForceUpdate();
            firstRun = false;
            yield return updateRate;
        }
    }

    private void ForceUpdate() {
        long now = Tools.GetCurrentUnixTimestampSeconds();
        // The loop runs backwards so RemoveAt does not skip the next entry.
        for (int I = timers.Count - 1; I >= 0; I--) {
            TimerData _data = timers[I];
            if (_data.endTime <= now) {
                Action<TimerData> _action;
                actions.TryGetValue(_data.action, out _action);
                // The timer is removed before its callback runs, so the callback can schedule a
                // new timer for the same action. A timer with no registered action is still
                // dropped.
                timers.RemoveAt(I);
                if (_action == null) {
                    Debug.LogError("[IXMEFEN DEBUG]8 Action '" + _data.action + "' not defined in actions list");
                } else {
                    if (firstRun) {
                        long backgroundTime = 300; 
                        // On the first pass, a timer that ended less than 300 s ago is flagged.
                        // With endTime 1000 and now 1200, 1200 < 1300, so it is flagged.
                        if (now < (_data.endTime + backgroundTime)) {
                            _data.probablyClicked = true;
                        }
                    }
                    actions[_data.action](_data);
                }
            }
        }
    }

    public void SetAction(TimerActions name, Action<TimerData> action) {
        actions[name] = action;
    }

    public void Set(TimerActions _action, string _value, DateTime end) {
        // Replaces every timer of this action with a single new one.
        Remove(_action);
        Add(_action, _value, end);
    }

    public bool SetOnce(TimerActions _action, string _value, DateTime end) {
        // Adds only when no timer of this action exists. The return value tells whether a timer
        // was added.
        if (Get(_action).Count == 0) {
            Add(_action, _value, end);
            return true;
        }

        return false;
    }

    public void Remove(TimerActions _action) {
        for (int I = timers.Count - 1; I >= 0; I--) {
            if (timers[I].action == _action) {
                timers.RemoveAt(I);
            }
        }
    }

    public bool HasTimeActions(TimerActions _action) {
        for (int I = timers.Count - 1; I >= 0; I--) {
            if (timers[I].action == _action) {
                return true;
            }
        }

        return false;
    }
    

    /// <summary>
    /// True when the timer's end falls within a minute from now, or has already passed. For a timer
    /// ending 40 s from now, the answer is true.
    /// </summary>
    public bool EndingSoon(TimerActions _action) {
        if (HasTimeActions(_action)) {
            // Get walks the list backwards, so index 0 is the most recently added timer of this
            // action.
            var timerAt = Get(_action)[0];
            //from now + 1 minute before timer ends
            DateTime timerEnd = System.DateTime.Now.AddMinutes(1);
            long unixTimerEnd = Tools.ConvertToUnixTimestampSeconds(timerEnd);
            if (timerAt.endTime <= unixTimerEnd) {
                return true;
            }
        }

        return false;
    }

    public List<TimerData> Get(TimerActions _action) {
        List<TimerData> _timers = new List<TimerData>();
        for (int I = timers.Count - 1; I >= 0; I--) {
            TimerData _data = timers[I];
            if (_data.action == _action) {
                _timers.Add(_data);
            }
        }

        return _timers;
    }

    public void Clear() {
        timers.Clear();
    }

    private void Add(TimerActions _action, string _value, DateTime end) {
        if (SharedData.savedSharedData == null) {
            // The exception is thrown before anything is added, so no timer exists without saved
            // data.
            throw new Exception("SavedSharedData does not exist, Timer will not be saved.");
        }

        TimerData timer = new TimerData() { action = _action, value = _value, startTime = Tools.GetCurrentUnixTimestampSeconds(), endTime = Tools.ConvertToUnixTimestampSeconds(end) };
        timers.Add(timer);
    }
}
