// Replacement for the iTween tweening library: Hash and MoveBy, which moves an object by x, y, z
// over "time" seconds (1 when absent) after "delay", in a straight line.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void MoveBy(GameObject target, Hashtable args)
    {
        var by = new Vector3(Get(args, "x", 0), Get(args, "y", 0), Get(args, "z", 0));
        var tween = target.AddComponent<iTween>();
        tween.StartCoroutine(tween.Move(by, Get(args, "time", 1), Get(args, "delay", 0)));
    }

    static float Get(Hashtable args, string key, float defaultValue)
    {
        return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : defaultValue;
    }

    IEnumerator Move(Vector3 by, float time, float delay)
    {
        if (delay > 0) yield return new WaitForSeconds(delay);
        Vector3 start = transform.position;
        for (float t = 0; t < time;)
        {
            t += Time.deltaTime;
            transform.position = start + by * Math.Min(1f, t / time);
            yield return null;
        }
    }
}
