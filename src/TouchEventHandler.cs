/// <summary>
/// Signature of a handler that receives a BaconTouch and a BaconTexture.
/// </summary>
public delegate void TouchEventHandler(BaconTouch touch, BaconTexture texture);
