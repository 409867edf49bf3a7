/*
 * Same lazy lookup as SingeltonBase: a cached instance, else one found in the scene, else one
 * created on a hidden GameObject.
 */
using UnityEngine;

// --------------------------------------------

// SINGLETON OBJECT FOR SCRIPTS A.K.A NON MONO


public class SingletonForScripts<T> : MonoBehaviour where T : Component
{
    private static T _instance;
    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(T)) as T;
                if (_instance == null)
                {
                    var go = new GameObject();
                    go.hideFlags = HideFlags.HideAndDontSave;
                    _instance = go.AddComponent(typeof(T)) as T;
                }
            }
            return _instance;
        }
    }
    /// <summary>
    /// Only claims the slot when it is empty; duplicates are neither destroyed nor kept across
    /// scene loads.
    /// </summary>
    public virtual void Awake()
    {
        if (_instance == null)
        {
            _instance = this as T;
        }
    }

}
