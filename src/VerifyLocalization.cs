/*
 * An empty component with no fields or behaviour of its own.
 */
using Welrinor;
using UnityEngine;

public class VerifyLocalization : MonoBehaviour
{
}
