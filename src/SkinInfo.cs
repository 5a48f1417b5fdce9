/*
 * Asset holding a model type and an index; ItemInfo references it as its skin.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "SkinInfo", menuName = "CustomScriptables/SkinInfo", order = 4)]
public class SkinInfo : ScriptableObject
{
    public enum Models { UFC, Boxer };	

	public Models model;
    public int index;
}
