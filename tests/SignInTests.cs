/*
 * Checks that starting the game signs in a local player, saves the profile, loads an avatar 64
 * pixels wide, and shows the account box on Title only.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class SignInTests
{
    [Fact]
    public void StartSignsInAndTheAccountBoxFollowsTheScene()
    {
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        // Debug.Log writes to the console, so the output is captured here and restored in finally
        // for later tests.
        Console.SetOut(output);
        try
        {
            string folder = World.Start();
            Engine.Frame();
            string saved = File.ReadAllText(Path.Combine(folder, "GameSettings.json"));
            Assert.Contains("\"fullname\":\"Local Player\"", saved);
            Assert.Contains("avatar.png", saved);
            Assert.True(HudManager.Instance.isAvatarLoadDone);
            Assert.Equal(64, HudManager.Instance.imageAvatar.sprite.texture.width);
            Assert.Single(World.Named("AccountBox"));
            Assert.Equal("Local Player", World.One<UnityEngine.UI.Text>("UsernameText").text);

            Host.Click("Play");
            Engine.Frame();
            Assert.Empty(World.Named("AccountBox"));
            Host.Click("Exit");
            Engine.Frame();
            Assert.Single(World.Named("AccountBox"));

            // Cleared so that only messages from the User tap are checked.
            output.GetStringBuilder().Clear();
            Host.Click("User");
            Assert.Contains("SDK: sign-in dialog shown", output.ToString());
            Assert.Contains("Login done", output.ToString());
        }
        finally
        {
            Console.SetOut(console);
        }
    }
}
