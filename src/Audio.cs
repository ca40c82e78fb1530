/*
 * Plays a clip loaded from Resources on a new GameObject of its own and destroys that object when
 * playback is over. The static Play overloads create the object, usually under the scene object
 * named "Audio", add this component and start the clip. Update then watches the source: while
 * count is above zero it replays the clip and counts down, and once the source stops with count at
 * zero it runs the stored action and destroys the object. Stop pauses playback and sets isStop, so
 * Update doesn't treat the pause as an ending.
 */
using UnityEngine;

public class Audio : MonoBehaviour
{
	int count=0;
	System.Action mAction;
	 AudioClip mclip;
	AudioSource asource;
    bool mIsLoop;
	float mVolume;
	float mTime;
	bool isStop;
	void Update()
	{
		// A lifetime is set only by PlayByTime; a value of 0 means no timer.
		if(mTime>0)
		{
			mTime-=Time.deltaTime;
			if(mTime<0)
			{
				DestroyAudio ();
			}
		}
		if (mclip!=null&&asource.isPlaying == false&&isStop==false)
		{
			
			// Worked example: with count 2, the clip plays once, then twice more, and only then
			// does the action run.
			if (count > 0)
			{
				PlayAudio(mIsLoop, mVolume);
				count--;
			}
			else
			{
				
				if (mAction != null)
				{
					mAction();
					mAction = null;
				}
				DestroyAudio();

			}
	
		}

	}
	void PlayAudio(bool _isLoop, float _volume)
	{
		// The field is set only when no AudioSource exists yet, so each Audio object gets one
		// source, added on the first play.
		if (GetComponent<AudioSource>() == null)
		{
			asource = gameObject.AddComponent<AudioSource>();
		}

		asource.clip = mclip;
		mIsLoop = _isLoop;
		asource.loop = _isLoop;
		asource.volume = _volume;
		asource.Play();
	}
	void PlayDelayAudio(bool _isLoop, float _volume,float time)
	{

		if (GetComponent<AudioSource>() == null)
		{
			asource = gameObject.AddComponent<AudioSource>();
		}

		asource.clip = mclip;
		mIsLoop = _isLoop;
		asource.loop = _isLoop;
		asource.volume = _volume;
		asource.PlayDelayed(time);
	}
	public static Audio Play(string path, float _volume,bool mIsLoop)
	{
		GameObject audioObj = new GameObject ();
		audioObj.transform.SetParent (GameObject.Find ("Audio").transform);
		audioObj.name = "Audio/" + path.Substring(path.LastIndexOf("/") + 1);
		
		Audio ad = audioObj.AddComponent<Audio>();
		
		AudioClip clip = Resources.Load(path) as AudioClip;
		ad.mVolume = _volume;
		ad.mclip = clip;
		ad.PlayAudio(mIsLoop, _volume);
		return ad;
	}
	public static Audio Play(string path, float _volume, System.Action action, int count)
	{
		// Looping is forced off so the source stops by itself, which is what lets Update count the
		// replays.
		Audio ad = Audio.Play(path, _volume, false);
		ad.mAction = action;
		ad.count = count;
		return ad;
	}
	public static Audio Play(string path, float _volume, System.Action action, int count,float time)
	{
		GameObject audioObj = new GameObject ();
		audioObj.transform.SetParent (GameObject.Find ("Audio").transform);
		audioObj.name = "Audio/" + path.Substring(path.LastIndexOf("/") + 1);
		Audio ad = audioObj.AddComponent<Audio>();
		AudioClip clip = Resources.Load(path) as AudioClip;
		ad.mVolume = _volume;
		ad.mclip = clip;
		// After the delayed playback the clip replays count more times, then the action runs.
		ad.PlayDelayAudio(false, _volume,time);
		ad.mAction = action;
		ad.count = count;
		return ad;
	}
	public static float AudioLength(string path)
	{
		float length=0;
		AudioClip clip = Resources.Load(path) as AudioClip;
		length = clip.length;
		// The clip is loaded only to read its length, then unused assets are unloaded.
		Resources.UnloadUnusedAssets();
		return length;
	}
	public void Stop()
	{
		if (asource != null)
		{
			asource.Pause();
			isStop=true;
		}



	}
	public void Play()
	{
		if (asource != null)
		{
			isStop=false;
			asource.Play();
		}



	}
	public static void PlayByTime(string path, float time)
	{
		GameObject audioObj = new GameObject ();
		// Unlike the other overloads, this object isn't parented under "Audio".
		audioObj.name = "Audio/" + path.Substring(path.LastIndexOf("/") + 1);

		Audio ad = audioObj.AddComponent<Audio>();

		AudioClip clip = Resources.Load(path) as AudioClip;
		ad.mVolume =1;
		ad.mclip = clip;
		ad.mTime = time;
		ad.PlayAudio(false,1);
	}
	public void DestroyAudio()
	{
		Object.Destroy (gameObject);
		// Unloading after destroying the object lets the clip, now without a reference, be freed.
		Resources.UnloadUnusedAssets ();
	}
}
