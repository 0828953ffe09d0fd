/*
 * Serializable enum of three pool-exceeded modes: ignore, stop spawning, or reuse.
 */
using System;
using UnityEngine;


[Serializable]
public enum PoolExceededMode { Ignore, StopSpawning, ReUse }
