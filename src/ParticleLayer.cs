/*
 * Holds two inspector integers, selected and order, with no behaviour.
 */
using UnityEngine;

public class ParticleLayer : MonoBehaviour {
	public int selected = 0;
	public int order = 0;
}
