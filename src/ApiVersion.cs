/*
 * Exposes a fixed API version number, always 10, as a static property.
 */
using System;
using UnityEngine;


[Serializable]
public class ApiVersion {

  public ApiVersion(){
  }

  public static int version {
    get { return 10; }
  }
}
