/*
 * Empty singleton component built on WelrinorSingletonSafe; it declares no members itself.
 */
using Welrinor;
using UnityEngine;

public class EditoThemeTester : WelrinorSingletonSafe<EditoThemeTester> {

}
