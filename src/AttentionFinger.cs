/*
 * Plays a non-looping finger sprite animation over and over, restarting it 0.5 s after each run
 * ends. When isPress is set, each run pauses at frame 11 for 2 seconds and then resumes from frame
 * 12.
 */
using System;

using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class AttentionFinger : MenuMonoBehaviour {
    public bool isPress;
    
    protected bool is_playing;
    
    protected bool is_waiting;
    
    protected float time;
    
    protected UISpriteAnimation anim;
    
    public AttentionFinger() {
        // Starts in the playing state, so the first run begins without the 0.5 s wait.
        this.is_playing = true;
    }

    
    public void Awake() {
        this.anim = this.GetComponent<UISpriteAnimation>();
        // Update handles the repeating itself and relies on isPlaying going false when a run ends,
        // which needs looping off.
        this.anim.loop = false;
    }
    
    public void Update() {
        if ((this.is_waiting)) {
            this.time += UnityEngine.Time.deltaTime;
            if ((this.time >= 2f)) {
                this.is_waiting = false;
                // Resumes one frame past the pause point.
                this.anim.frame = 12;
                this.anim.isPlaying = true;
            }
        } else {
            if ((this.is_playing)) {
                if ((this.anim.isPlaying)) {
                    if (this.isPress && this.anim.frame == 11) {
                        this.is_waiting = true;
                        this.time = 0;
                        this.anim.isPlaying = false;
                    }
                } else {
                    // A finished run starts the 0.5 s gap that the block below counts down.
                    this.is_playing = false;
                    this.time = 0;
                }
            }
            if (!is_playing) {
                this.time += UnityEngine.Time.deltaTime;
                if ((this.time >= 0.5f)) {
                    this.is_playing = true;
                    this.anim.Reset();
                }
            }
        }
    }
}
