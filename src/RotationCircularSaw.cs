/*
 * A CircularSaw whose Reset does nothing.
 */
using UnityEngine;

class RotationCircularSaw : CircularSaw {

    public override void Reset() {
        
    }
}
