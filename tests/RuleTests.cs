/*
 * Checks two standalone rules. Saved level unlocks and sound playback must follow their settings,
 * and the objective list must stop at its last entry when advanced past its end.
 */
using UnityEngine;
using Xunit;

public class RuleTests : GameTest
{
    [Fact]
    public void LevelsUnlockOnlyForwardAndSoundsFollowTheirSettings()
    {
        var game = SingeltonBase<GameManager>.Instance;
        // Saving 4 and then 2 leaves UnlockedLevel at 5, one past the highest saved, so the lower
        // save never lowers it.
        game.SaveNextLevel(4);
        game.SaveNextLevel(2);
        Assert.Equal(5, PlayerPrefs.GetInt("UnlockedLevel"));

        var sound = SingeltonBase<SoundManager>.Instance;
        sound.PlaySound(GameManager.SoundState.GRILL);
        sound.PlaySound(GameManager.SoundState.PICKUPITEMSOUND);
        Assert.True(sound.loopedSource.isPlaying && sound.loopedSource.loop);
        Assert.Equal("PICKUPITEMSOUND", sound.gamePlayEffectsSource.clip.name);
        sound.StopLoopedSound();
        Assert.True(sound.gamePlayEffectsSource.isPlaying && !sound.loopedSource.isPlaying);

        // With both sound and music switched off, a new effect and the menu music must stay
        // silent, and MuteSound mutes both sources.
        UserPrefs.isSound = false;
        UserPrefs.isMusic = false;
        sound.gamePlayEffectsSource.Stop();
        sound.PlaySound(GameManager.SoundState.SNOWBALLHIT);
        sound.setGameLevelSounds(GameManager.SoundState.MENUSOUND);
        sound.MuteSound();
        Assert.False(sound.gamePlayEffectsSource.isPlaying || sound.musicSource.isPlaying);
        Assert.True(sound.gamePlayEffectsSource.mute && sound.loopedSource.mute);
    }

    [Fact]
    public void ObjectiveStaysOnTheLastPastTheList()
    {
        var scene = BuildLevel(0, new[] { LevelScene.TaskPrefab("Task") }, new[] { "Go." });
        SetObjectives(scene, 0, "First", "Last");
        Engine.Step();
        // With two objectives, three advances must still show Last.
        for (int i = 0; i < 3; i++) scene.objectives.NextObjective();
        Assert.Equal("Last", Objective);
    }
}
