// Stand-in for Unity's video module (UnityEngine.Video): nothing decodes video. The host says when a clip
// reaches its end; while playing, the texture is a Texture named after the url.
namespace UnityEngine.Video
{
	public class VideoPlayer : Behaviour
	{
		public delegate void EventHandler(VideoPlayer source);
		public event EventHandler loopPointReached;
		public string url;
		public bool isLooping;
		public bool isPlaying { get; private set; }
		public Texture texture { get { return isPlaying ? new Texture { name = url } : null; } }

		public void Play() { isPlaying = true; }
		public void Pause() { isPlaying = false; }
		public void Stop() { isPlaying = false; }

		/// <summary>The clip reached its end: one that does not loop stops, then loopPointReached is raised.</summary>
		public void ReachLoopPoint()
		{
			if (!isLooping) isPlaying = false;
			loopPointReached?.Invoke(this);
		}
	}
}
