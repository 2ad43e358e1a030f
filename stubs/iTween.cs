// Stand-in for iTween, a tween library that no package registry serves: a small working replacement
// for ScaleTo, MoveTo, Stop and Hash. A tween is a component on its object, moved on each frame.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear,
        spring
    }

    private bool isScale, isLocal;
    private Vector3 from, to;
    private float time, elapsed;
    private EaseType easeType;
    private string onComplete;

    public static Hashtable Hash(params object[] _args)
    {
        Hashtable hash = new Hashtable();
        for (int i = 0; i + 1 < _args.Length; i += 2)
            hash[_args[i]] = _args[i + 1];
        return hash;
    }

    /// <summary>Reaches "scale" in "time" seconds.</summary>
    public static void ScaleTo(GameObject _target, Hashtable _args)
    {
        Launch(_target, _args, true);
    }

    /// <summary>Reaches "position" in "time" seconds, local where "islocal" is true, then sends
    /// "oncomplete" to the object.</summary>
    public static void MoveTo(GameObject _target, Hashtable _args)
    {
        Launch(_target, _args, false);
    }

    public static void Stop(GameObject _target)
    {
        foreach (iTween tween in _target.components.OfType<iTween>())
        {
            tween.enabled = false;
            Destroy(tween);
        }
    }

    /// <summary>A new tween of the same kind takes over from the one running on that object.</summary>
    private static void Launch(GameObject _target, Hashtable _args, bool _isScale)
    {
        foreach (iTween running in _target.components.OfType<iTween>().Where(x => x.isScale == _isScale && x.enabled))
        {
            running.enabled = false;
            Destroy(running);
        }
        iTween tween = _target.AddComponent<iTween>();
        tween.isScale = _isScale;
        tween.isLocal = _isScale || Equals(_args["islocal"], true);
        tween.from = tween.Current();
        tween.to = (Vector3)_args[_isScale ? "scale" : "position"];
        tween.time = (float)_args["time"];
        tween.easeType = (EaseType)_args["easetype"];
        tween.onComplete = _args["oncomplete"] as string;
    }

    private Vector3 Current()
    {
        return isScale ? transform.localScale : isLocal ? transform.localPosition : transform.position;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float t = Math.Min(elapsed / time, 1f);
        // spring overshoots and swings back, settling on the target.
        float eased = easeType == EaseType.spring ? 1f - (float)Math.Cos(t * 4 * Math.PI) * (1 - t) * (1 - t) : t;
        Vector3 value = t >= 1f ? to : from + (to - from) * eased;
        if (isScale)
            transform.localScale = value;
        else if (isLocal)
            transform.localPosition = value;
        else
            transform.position = value;
        if (t >= 1f)
        {
            enabled = false;
            Destroy(this);
            if (onComplete != null)
                gameObject.SendMessage(onComplete);
        }
    }
}
