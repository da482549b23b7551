/*
 * Loads sound clips by name from the SFX folder under Resources and caches them, so each name is
 * loaded once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SoundHelper
{
  static Dictionary<string, AudioClip> dicAudioClips = new Dictionary<string, AudioClip>();

  public static AudioClip GetAudioClip(string audioClipName)
  {
    if (audioClipName.Length == 0)
      throw new Exception("Si texturename es vacio, traera todos los AudioClips, muy lento");

    // A name whose load returns null is cached as null, so it is not tried again.
    if (!dicAudioClips.ContainsKey(audioClipName))
    {
      AudioClip audioClip = Resources.Load<AudioClip>(string.Format("SFX/{0}", audioClipName));
      dicAudioClips.Add(audioClipName, audioClip);
    }

    return dicAudioClips[audioClipName];
  }
}
