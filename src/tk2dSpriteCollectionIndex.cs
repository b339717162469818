/*
 * Serializable record of a sprite collection's name, GUIDs, sprite names and texture GUIDs, plus a
 * version number.
 */
using UnityEngine;

[System.Serializable]
public class tk2dSpriteCollectionIndex
{
	public string name;
	public string spriteCollectionGUID;
	public string spriteCollectionDataGUID;
	public string[] spriteNames;
	public string[] spriteTextureGUIDs;
	public int version;
}
