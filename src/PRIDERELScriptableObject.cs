/*
 * Declares an empty ScriptableObject type that adds no members of its own.
 */
using UnityEngine;
using SolraRix;

public class PRIDERELScriptableObject : ScriptableObject
{
}
