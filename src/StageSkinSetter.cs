/*
 * Every time the object is enabled, it reads the current stage's id, shows one of two meshes and
 * gives that mesh's material a texture from skins. Ids not listed below leave everything
 * unchanged.
 */
using System.Collections.Generic;
using UnityEngine;

public class StageSkinSetter : MonoBehaviour
{
    [Header("Mesh")]
    public GameObject meshAdri;
    public GameObject meshBruno;

    [Header("Matarial")]
    public Material matAdri;
    public Material matBruno;

    [Header("Texure")]
    public List<Texture> skins;

    #region Monobehaviour
    void OnEnable()
    {
        SetSkin();
    }
    #endregion

    void SetSkin()
    {
        var stage = StageManager.GetCurrentStage();

        // skins needs at least three entries. Assigning mainTexture changes the Material asset, so
        // every renderer that shares it also changes.
        switch (stage.id)
        {
            case "NoobTournament":
                meshAdri.SetActive(true);
                meshBruno.SetActive(false);
                matAdri.mainTexture = skins[0];
                break;
            case "RookieTournament":
                meshAdri.SetActive(true);
                meshBruno.SetActive(false);
                matAdri.mainTexture = skins[1];
                break;
            case "ChampionTournament":
                meshAdri.SetActive(false);
                meshBruno.SetActive(true);
                matBruno.mainTexture = skins[2];
                break;
        }
    }
}
