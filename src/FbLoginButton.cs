/*
 * On click, runs the base handling and then starts a login that requests friends permission.
 */
using UnityEngine;
using UnityEngine.UI;
using Welrinor;

public class FbLoginButton : WelrinorButtonInteractable
{
    protected override void OnClick()
    {
        base.OnClick();
        FacebookManager.Instance.LoginWithFriendsPermission();
    }
}
