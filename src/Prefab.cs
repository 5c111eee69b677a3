/*
 * Removes its own game object immediately when it awakes.
 */
using System;
using UnityEngine;


[Serializable]
public class Prefab : MenuMonoBehaviour {

  public Prefab(){
  }

  public void Awake(){
    UnityEngine.Object.DestroyImmediate(this.gameObject);
  }
}
