// Stand-in for the iTween add-on: ValueTo (a value from/to over a time, linear, its onupdate
// message sent to the target each frame, ending exactly at "to"), Stop and Hash.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear }

    string type;
    float from, to, time, elapsed;
    string onupdate;
    bool stopped;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    public static void ValueTo(GameObject target, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.type = "value";
        tween.from = System.Convert.ToSingle(args["from"]);
        tween.to = System.Convert.ToSingle(args["to"]);
        tween.time = args.ContainsKey("time") ? System.Convert.ToSingle(args["time"]) : 1f;
        tween.onupdate = args["onupdate"] as string;
    }

    /// <summary>Stops the target's tweens of that type ("value").</summary>
    public static void Stop(GameObject target, string type)
    {
        foreach (Component component in target.components)
        {
            if (!(component is iTween tween) || tween.type != type) continue;
            tween.stopped = true;
            Destroy(tween);
        }
    }

    void Update()
    {
        if (stopped) return;
        elapsed += Time.deltaTime;
        float percent = time <= 0 ? 1 : Mathf.Clamp01(elapsed / time);
        float value = percent >= 1 ? to : from + (to - from) * percent;
        if (onupdate != null) gameObject.SendMessage(onupdate, value);
        if (percent >= 1)
        {
            stopped = true;
            Destroy(this);
        }
    }
}
