/*
 * Holds one asset folder path and two relative subfolder names, each ending in a slash so they
 * concatenate directly.
 */
using UnityEngine;

namespace PrimitivePlus
{
	public static class PrimitivePlusConstants
	{
		public const string PRIMITIVE_PLUS_RESOURCES = "Assets/PrimitivePlus/Resources/";

		public const string PRIMITIVE_PLUS_MATERIALS = "Materials/";
		public const string PRIMITIVE_PLUS_MESHES = "Meshes/";
	}
}
