/*
 * Holds an ordered table of avatar entries and looks them up by prefab name. Each entry pairs a
 * display name with a prefab name, a scene effect and a colour tone. All three getters go through
 * one linear search that returns the first entry whose prefab name matches.
 */
using System.Collections.Generic;
using UnityEngine;
using E = CharacterEffect.Effect;
using T = HSVColorCorrection.ColorSetupName;

/// <summary>
/// The avatar list asset. The prefab name is the saved key and the name under Resources
/// "Characters/"; PrizePanelAvatar picks by index, so the order is fixed.
/// </summary>
public class AvatarData : ScriptableObject
{
    [System.Serializable]
    public class AvatarEntry
    {
        public string AvatarName;
        public string AvatarPrefab;
        public E Effect;
        public T ColorTone;

        /// <summary>
        /// Only the display name is required. A null prefab falls back to the display name:
        /// "ladybug" loads prefab "ladybug", while "chicken" maps to "kurczak". The effect and tone
        /// default to None.
        /// </summary>
        public AvatarEntry(string name, string prefab = null, E effect = E.None, T tone = T.None)
        {
            AvatarName = name;
            AvatarPrefab = prefab ?? name;
            Effect = effect;
            ColorTone = tone;
        }
    }

    /// <summary>
    /// The initializer fills the list for a new asset instance. Entries that name neither an effect
    /// nor a tone keep E.None and T.None.
    /// </summary>
    public List<AvatarEntry> Avatars = new List<AvatarEntry>
    {
        new AvatarEntry("chicken", "kurczak"),
        new AvatarEntry("ladybug", tone: T.Ladybug),
        new AvatarEntry("raspberry"),
        new AvatarEntry("pig", "pigC", tone: T.Pig),
        new AvatarEntry("lion", tone: T.Lion),
        new AvatarEntry("bear"),
        new AvatarEntry("orange"),
        new AvatarEntry("seal", tone: T.Seal),
        new AvatarEntry("tiger", tone: T.Tiger),
        new AvatarEntry("tomato", tone: T.Tomato),
        new AvatarEntry("mouse"),
        new AvatarEntry("koala", tone: T.Koala),
        new AvatarEntry("puppy", tone: T.Puppy),
        new AvatarEntry("kitten"),
        new AvatarEntry("pitchy"),
        new AvatarEntry("tenny"),
        new AvatarEntry("sun"),
        new AvatarEntry("apple"),
        new AvatarEntry("volly", effect: E.SwimmingPool),
        new AvatarEntry("footy", effect: E.Football),
        new AvatarEntry("fox", tone: T.Fox),
        new AvatarEntry("blueberry"),
        new AvatarEntry("strawberry"),
        new AvatarEntry("rock", effect: E.GrayScale, tone: T.Grayscale),
        new AvatarEntry("snooky"),
        new AvatarEntry("bomb", effect: E.ScaryNight),
        new AvatarEntry("disco", tone: T.DiscoBall),
        new AvatarEntry("bowly", effect: E.Bowling),
        new AvatarEntry("spaldy"),
        new AvatarEntry("earth"),
        new AvatarEntry("nut", effect: E.SadNovember),
        new AvatarEntry("praline", effect: E.MeryChristmas),
        new AvatarEntry("magic ball", effect: E.OldMovie, tone: T.Magical),
        new AvatarEntry("unicorn", tone: T.Unicorn),
        new AvatarEntry("monkey"),
        new AvatarEntry("panda"),
        new AvatarEntry("watermelon"),
        new AvatarEntry("mango"),
        new AvatarEntry("lemon"),
    };

    public string GetAvatarName(string prefab)
    {
        return Find(prefab).AvatarName;
    }

    public E GetAvatarEffect(string prefab)
    {
        return Find(prefab).Effect;
    }

    public T GetAvatarColorTone(string prefab)
    {
        return Find(prefab).ColorTone;
    }

    private AvatarEntry Find(string prefab)
    {
        // Matches on AvatarPrefab with an exact, case-sensitive ==, so a lookup with "kurczak"
        // finds the chicken entry but "chicken" does not.
        return Avatars.Find(a => a.AvatarPrefab == prefab);
    }
}
