/*
 * Two-value vertical direction, numbered from 1 rather than 0.
 */
using UnityEngine;

public enum Direction {Up = 1, Down = 2};
