/*
 * Unity component whose only member is a public GameObject array, which Unity serializes so it can
 * be filled in the Inspector.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

public class DialogGame : MonoBehaviour {
public GameObject[] ButtonArry;
}
