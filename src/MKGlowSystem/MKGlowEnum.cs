using UnityEngine;

namespace MKGlowSystem
{
	/// <summary>
	/// Types of glow. Selective means it will only use glow objects from layers
	/// specified in MKGlowSys, fullscreen will apply glow to everything
	/// </summary>
	public enum MKGlowType
	{
		/// <summary>
		/// Values are explicit. Unity stores enum fields as ints, so keep these numbers stable.
		/// </summary>
		Selective = 0,
		Fullscreen = 1
	}
	
	/// <summary>
	/// Glow modes, usable in fullscreen mode
	/// HIGH - Uses tex downsamples of 1, Normal - Uses tex downsamples of 2, Mobile - Uses tex downsamples of 3.
	/// Don't forget to enable Keep on MKGlow main cam to work correctly
	/// </summary>
	public enum MKGlowMode
	{
		/// <summary>
		/// The downsample factor in the summary is the value plus one. For example, Mobile = 2 uses
		/// 3.
		/// </summary>
		High = 0,
		Normal = 1,
		Mobile = 2
	};

	/// <summary>
	/// Glow quality
	/// </summary>
	public enum MKGlowQuality
	{
		Low = 0,
		High = 1 
	}
	
	/// <summary>
	/// Types of blur
	/// </summary>
	public enum GlowBlurCurve
	{
		Default = 0,
		Gauss = 1
	}
}
