using System;
using UnityEngine;

/// <summary>
/// What the zombies read of the mission around them: whom to chase, how fast, how large their
/// heads are.
/// </summary>
public interface IZombieEnvironment
{
    Vector3 position { get; set; }
    string enemyTag { get; set; }
    float zombieMotionSpeed { get; set; }
    float headLargenRate { get; set; }
    ZombieAttractTarget zombieAttractTarget { get; set; }
    Action updatezombieMotionSpeedHandle { get; set; }
    Action updateZombieTargetHandle { get; set; }
}
