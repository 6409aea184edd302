/*
 * Declares an empty MonoBehaviour that adds no members of its own.
 */
using UnityEngine;
using SolraRix;

public class PRIDERELBehaviour : MonoBehaviour
{
}
