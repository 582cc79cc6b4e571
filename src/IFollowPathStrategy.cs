/*
 * Contract for following a sequence of transforms: call Reset with an enumerator, then Update with
 * a speed and a goal distance.
 */
using System.Collections.Generic;
using UnityEngine;

public interface IFollowPathStrategy {
    void Reset(IEnumerator<Transform> enumerator);
    void Update(float speed, float maxDistanceToGoal);
}
