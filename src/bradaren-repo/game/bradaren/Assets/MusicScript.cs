/*
 * Keeps a single music object across scene loads. Each frame it collects every object tagged Music
 * and destroys one of them whenever more than one exists, such as after a scene that contains its
 * own copy loads.
 */
using System;
using UnityEngine;

[System.Serializable]
public class MusicScript : MonoBehaviour
{

    public GameObject[] musicPlayer;

    public MusicScript()
    {
    }

    public virtual void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        checkForAudioSources();
    }

    public virtual void checkForAudioSources()
    {
        musicPlayer = GameObject.FindGameObjectsWithTag("Music");
        if (musicPlayer.Length > 1)
        {
            Destroy(GameObject.FindGameObjectWithTag("Music"));
        }
    }
}
