/*
 * Contract for objects that produce a hint string on request.
 */
using UnityEngine;
public interface HintProvider {
    string MakeHint();
}
