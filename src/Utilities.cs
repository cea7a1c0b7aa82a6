/*
 * Plays the shared button click as a full-volume one-shot.
 */
using Unicorn;

public static class Utilities
{
    public static void ButtonClickSound()
    {
        SoundManager.Instance.PlaySound(SoundManager.Instance.button, true);
    }
}
