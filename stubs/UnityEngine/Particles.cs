// Stand-in of the Unity engine: ParticleSystem (play state and emission rate kept, nothing emitted) and the particle renderers. Only what the game's scripts call.

namespace UnityEngine
{
	public partial class ParticleSystem : Component
	{
		public float emissionRate { get; set; } = 10f;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public partial class ParticleSystemRenderer : Renderer { }

	public partial class ParticleRenderer : Renderer { }
}
