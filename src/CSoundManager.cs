/*
 * Awake rebuilds a static name-keyed table of AudioSources, adding one to this object with the
 * press_button clip loaded from Resources, so a later instance replaces the table.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The interface sounds, by name.
/// </summary>
public class CSoundManager : MonoBehaviour {

    public static Dictionary<string, AudioSource> s_aSounds;

    void Awake() {
        s_aSounds = new Dictionary<string, AudioSource>();

        AudioSource oPressButton = this.gameObject.AddComponent<AudioSource>();
        oPressButton.clip = Resources.Load("sounds/press_button", typeof(AudioClip)) as AudioClip;
        s_aSounds["press_button"] = oPressButton;
    }
}
