/*
 * Declares the texture wrap modes and an interface for loading and unloading atlas textures.
 */
using System;

namespace Spine {
	public enum TextureWrap { MirroredRepeat, ClampToEdge, Repeat };

	public interface TextureLoader {
		void Load (AtlasPage page, String path);		
		void Unload (Object texture);
	}
}
