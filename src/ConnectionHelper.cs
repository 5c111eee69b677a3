/*
 * Adds a StartCoroutine overload that builds an enumerator from a Boo hash and starts it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


[Serializable]
public class ConnectionHelper : MonoBehaviour {

  public ConnectionHelper(){
  }

  public void StartCoroutine(Func<Boo.Lang.Hash, IEnumerator> func, Boo.Lang.Hash param){
    StartCoroutine(func(param));
  }
}
