/*
 * Adds nothing to Drone; all of its behaviour is inherited unchanged.
 */
using UnityEngine;

public class D5 : Drone
{
}
