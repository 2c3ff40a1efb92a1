/*
 * Drives the opening dialogue from a fresh start, checks its first line and the Continue label,
 * then expects a click to load the main scene with its level generator.
 */
using UnityEngine;
using Xunit;

public class TalkTests
{
    [Fact]
    public void talkPlaysTheFirstGameDialogueThenSkipLoadsMain()
    {
        Play.fresh();
        Play.run("wait 3");
        Assert.Equal("talk", Engine.ActiveScene);
        Assert.Equal("People say you have lots of stories from your adolescence", Play.text("Speach"));
        Assert.Equal("Continue", Play.text("UIInfo/Button/Text"));
        Play.run("click UIInfo/Button", "wait 0.1");
        Assert.Equal("main", Engine.ActiveScene);
        Assert.NotNull(Play.find("FondGen"));
        Play.noErrors();
    }
}
