/*
 * Gives each component type T one shared instance: Instance returns the cached one, else finds one
 * in the scene, else builds it on a hidden GameObject that is not saved.
 */
using UnityEngine;

// --------------------------------------------

// SINGLETON OBJECT FOR GAMEOBJECTS SHOULD USE THIS


public class SingeltonBase<T> : MonoBehaviour where T : Component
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
    /// Keeps this object across scene loads; the first copy to wake becomes the instance and any
    /// later copy destroys its own GameObject.
    /// </summary>
    public virtual void Awake()
    {
        DontDestroyOnLoad(gameObject);
        if (_instance == null)
        {
            _instance = this as T;
        }
        else if (_instance != this)
        {
            Destroy(gameObject);
        }
    }

}
