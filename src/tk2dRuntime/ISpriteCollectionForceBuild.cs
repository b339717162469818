using UnityEngine;

namespace tk2dRuntime
{
	/// <summary>
	/// Implement this interface and register your class in the ForceBuild process
	/// to also force build the SpriteCollection in playmode, including any other
	/// prefabs or gameObjects that are modified.
	/// </summary>
	public interface ISpriteCollectionForceBuild
	{
		/// <summary>
		/// Returns true when this object depends on the given collection and needs rebuilding.
		/// </summary>
		bool UsesSpriteCollection(tk2dSpriteCollectionData spriteCollection);
		/// <summary>
		/// Called to rebuild this object after its sprite collection is force built in play mode.
		/// </summary>
		void ForceBuild();
	}
}
