// Stand-in for Simple Sprite Packer (asset-store plug-in; its SPActionType is in
// src/SimpleSpritePacker/): SPInstance, called members only. An SPInstance is the packed atlas
// asset; here it holds the list of its sprites, looked up by name by uGUISpritePackerManager.
using System.Collections.Generic;
using UnityEngine;

namespace SimpleSpritePacker
{
	public class SPInstance : ScriptableObject
	{
		/// <summary>
		/// The packed sprites, each named as it was added to the atlas.
		/// </summary>
		public List<Sprite> sprites = new List<Sprite>();
	}
}
