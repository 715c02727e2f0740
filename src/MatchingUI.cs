/*
 * MatchingUI adds no fields or methods to MonoBehaviour, so attaching it gives a GameObject no
 * behaviour of its own.
 */
using UnityEngine;

public class MatchingUI : MonoBehaviour {

}
