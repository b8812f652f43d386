// Stand-in for the iTween plug-in, ValueTo only: after "delay" seconds, over "time" seconds, eases "from" to "to" by "easeType",
// sends "onupdate" with the value to the target each frame and "oncomplete" at the end.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeInQuad }

    Hashtable args;
    float elapsed;

    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void ValueTo(GameObject target, Hashtable args) => target.AddComponent<iTween>().args = args;

    void Update()
    {
        elapsed += Time.deltaTime;
        float delay = (float)args["delay"], time = (float)args["time"], from = (float)args["from"], to = (float)args["to"];
        if (elapsed < delay) return;
        float t = time > 0 ? Mathf.Clamp((elapsed - delay) / time, 0, 1) : 1;
        if ((EaseType)args["easeType"] == EaseType.easeInQuad) t *= t;
        gameObject.SendMessage((string)args["onupdate"], from + (to - from) * t);
        if (elapsed - delay < time) return;
        gameObject.SendMessage((string)args["oncomplete"]);
        Destroy(this);
    }
}
