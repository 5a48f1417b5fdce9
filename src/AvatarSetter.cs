/*
 * On each enable, copies the signed-in game-services user's image into the sibling RawImage; with
 * no local user the texture is left unchanged.
 */
using UnityEngine;
using UnityEngine.UI;
using EasyMobile;

public class AvatarSetter : MonoBehaviour
{
    RawImage avatar;
    
    void Awake()
    {
        avatar = GetComponent<RawImage>();
    }

    void OnEnable()
    {
        SetAvatar();
    }

    void SetAvatar()
    {
        if(GameServices.LocalUser != null)
            avatar.texture = GameServices.LocalUser.image;
    }

}
