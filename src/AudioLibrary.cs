/*
 * Maps each Sounds value to a resource path under Audio/ for the sound-loading code. Each case
 * sets the path and breaks, and the switch has no default case.
 */
using UnityEngine;

public class AudioLibrary {
    public static string GetAudioPath(Sounds value) {
        string audioPath = null;
        switch (value) {
            case Sounds.APPEAR:
                audioPath = "Audio/Appear_003";
                break;
            case Sounds.DEATH:
                audioPath = "Audio/Death_045";
                break;
            case Sounds.JUMP:
                audioPath = "Audio/Jump_036";
                break;
            case Sounds.UI:
                audioPath = "Audio/UI_008";
                break;
            case Sounds.MUSIC:
                audioPath = "Audio/Loop_Chopped_047";
                break;
            case Sounds.SCORE:
                audioPath = "Audio/Pick_Up_024";
                break;
			case Sounds.ALARM :
				audioPath = "Audio/Alarm_017";
				break;
			case Sounds.MAGIC :
				audioPath = "Audio/Magic_026";
				break;
        }
        // Any Sounds value without a case returns null, so callers must handle a missing path.
        return audioPath;
    }
}
