/*
 * Checks the main menu buttons, the handling of unknown commands and objects, and the dropdown and
 * input validator samples, each in a session booted straight into its scene.
 */
using UnityEngine;
using Xunit;

public class MenuAndSamplesTests
{
    [Fact]
    public void MenuPlayLoadsGameSceneAndQuitEndsTheProgram()
    {
        using var s = new Session("MainMenuScene");
        Assert.Contains("Play", s.Run("show"));
        s.Run("click Play");
        Assert.Equal("GameScene", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        // The scene command reloads the menu, and its Quit button then sets PlayerLoop.Quit.
        s.Run("scene MainMenuScene", "click Quit");
        Assert.True(PlayerLoop.Quit);
    }

    [Fact]
    public void UnknownCommandOrObjectPrintsOneLineAndGoesOn()
    {
        using var s = new Session("MainMenuScene");
        // Each error is exactly one line, and the menu is still shown afterwards.
        Assert.Equal("unknown command: jump\n", s.Run("jump").Replace("\r", ""));
        Assert.Equal("no active object named Nothing\n", s.Run("click Nothing").Replace("\r", ""));
        Assert.Contains("Quit", s.Run("show"));
    }

    [Fact]
    public void DropdownSampleShowsBothIndicesOrTheErrorForThePlaceholder()
    {
        using var s = new Session("SamplesScene");
        Assert.Contains("text \"Error: Please make a selection\"", s.Run("click Submit", "show Text"));
        // With nothing chosen Submit shows the placeholder error; after choosing 2 and 1 it lists
        // them in that order.
        Assert.Contains("text \"Selected values:\\n2 - 1\"",
            s.Run("select Dropdown 2", "select DropdownWithPlaceholder 1", "click Submit", "show Text"));
    }

    [Fact]
    public void DigitValidatorKeepsOnlyDigits()
    {
        using var s = new Session("SamplesScene");
        // Letters and the dash are dropped, so 4a2-7 becomes 427.
        Assert.Contains("input \"427\"", s.Run("type Digits 4a2-7", "show Digits"));
    }

    [Fact]
    public void PhoneValidatorFormatsDigitsAndRefusesLetters()
    {
        using var s = new Session("SamplesScene");
        // Ten digits are formatted as (555) 123-4567; reloading the scene clears the field, and
        // the x of 55512x is refused, leaving (555) 12.
        Assert.Contains("input \"(555) 123-4567\"", s.Run("type Phone 5551234567", "show Phone"));
        Assert.Contains("input \"(555) 12\"", s.Run("scene SamplesScene", "type Phone 55512x", "show Phone"));
    }
}
