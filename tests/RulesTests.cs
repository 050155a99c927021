/*
 * Tests Localization, SoundEffect and MusicEffect with no scene commands, after a fresh
 * Play.Start. Text is parsed from an inline string, and sound calls are checked through
 * Host.Reports.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>Rules that need no scene: Localization's files and languages, SoundEffect and MusicEffect.</summary>
public class RulesTests
{
	[Fact]
	public void LocalizationReadsItsFormatAndFallsBack()
	{
		Play.Start();
		// The inline file mixes line, block and trailing comments, an escaped newline and a value
		// holding "//". Only lines outside comments become entries, and a key with no entry
		// returns itself.
		Localization.setFile("Test", "// line comment \"z\" = \"Z\"\n\"a\" = \"One\"\n/* \"b\" = \"Gone\"\n*/\n\"c\" = \"Two\\nLines\" // trailing\n\"u\" = \"http://example.com/a\" // site\n\"d\" = \"Last\"");
		Assert.Equal("One", Localization.getLocalizedString("Test", "a"));
		Assert.Equal("z", Localization.getLocalizedString("Test", "z"));
		Assert.Equal("b", Localization.getLocalizedString("Test", "b"));
		Assert.Equal("Two\nLines", Localization.getLocalizedString("Test", "c"));
		Assert.Equal("Last", Localization.getLocalizedString("Test", "d"));
		// A "//" inside quotes is part of the value, not a trailing comment.
		Assert.Equal("http://example.com/a", Localization.getLocalizedString("Test", "u"));
		Assert.Equal("no_such_token", Localization.getLocalizedString("no_such_token"));
		// An unknown language code falls back to "en", so "level" resolves to "Level".
		Localization.setLanguageCode("xx");
		Assert.Equal("Level", Localization.getLocalizedString("level"));
		Assert.Equal("en", Localization.langCode);
		Play.NoErrors();
	}

	[Fact]
	public void SoundsAndMusicPlayTheirClips()
	{
		Play.Start();
		Assert.Contains("Sound menumusic (loop)", Host.Reports);
		Host.Reports.Clear();
		SoundEffect.Play(Sound.badtile);
		SoundEffect.Play(Sound.button);
		// Of these two calls only badtile is reported, and the audio source is idle afterwards.
		Assert.False(SoundEffect.Instance._audio.isPlaying);
		MusicEffect.Play(Music.menumusic);
		// Requesting the menu music again while it plays adds no report; switching to game music
		// does.
		MusicEffect.Play(Music.gamemusic);
		Assert.Equal(new[] { "Sound bad-tile", "Sound gamemusic (loop)" }, Host.Reports);
		Play.NoErrors();
	}

	[Fact]
	public void NothingPlaysWhileMuted()
	{
		string prefs = Path.GetTempFileName();
		// With SoundOn and MusicOn both 1 in the prefs, no sound or music is reported, not even
		// the menu music at launch.
		File.WriteAllText(prefs, "i\tSoundOn\t1\ni\tMusicOn\t1\n");
		Play.Start("prefs=" + prefs);
		SoundEffect.Play(Sound.click);
		MusicEffect.Play(Music.gamemusic);
		File.Delete(prefs);
		Assert.DoesNotContain(Host.Reports, r => r.StartsWith("Sound "));
		Play.NoErrors();
	}
}
