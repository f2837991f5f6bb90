/*
 * Drives the desktop scene through Host as a player would and checks what the terminal prints,
 * what the icons, windows, taskbar, clock and cursor show, and the file-system and scene changes
 * that follow. The tests take the terminal's last line as the prompt, so [^2] picks the newest
 * answer. They run one at a time because the engine's loop, scenes and prefs are static.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Scene 0, driven as the host drives it: lines typed into the terminal with Return, clicks, keys.
public class DesktopTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so every test begins from a fresh Host.Start; the
    /// quit flag is static and has to be cleared by hand.
    /// </summary>
    public DesktopTests()
    {
        Application.quitRequested = false;
        Host.Start();
    }

    /// <summary>
    /// Gives null once the terminal is gone, as after a program switches the scene.
    /// </summary>
    static List<string> Run(params string[] lines)
    {
        foreach (string line in lines)
            Host.Run(line);
        return Host.Find<TerminalManager>() != null ? Host.TerminalLines() : null;
    }

    static string Prompt => Host.TerminalLines().Last();

    [Fact]
    public void PromptAndHelpAreTypedOutAndUnknownCommandsAnswered()
    {
        Assert.Equal("C:\\root> ", Prompt);
        Host.Find<TerminalManager>().terminalInput.text = "help";
        Input.pressed.Add(KeyCode.Return);
        // One frame after Return, only the first letter of help's answer is out, just above the
        // prompt.
        Host.Frames(1);
        Assert.Equal("H", Host.TerminalLines()[^2]);

        List<string> lines = Run("hello"); // while help's answer is typed
        Assert.Equal("Hi! Welcome to UnityOS Terminal.", lines[1]);
        Assert.Equal("Command not found. Type help for a list of commands", lines[3]);
        Assert.StartsWith("Here there is a list of commands:\nls \ncat \nmkdir \nmkfile \ncd ", lines[^2]);
    }

    [Fact]
    public void CdFollowsThePromptAndRefusesMissingDirectoriesAndArgs()
    {
        Run("cd home", "cd desktop");
        Assert.Equal("C:\\root\\home\\desktop> ", Prompt);
        Run("cd ..");
        Assert.Equal("C:\\root\\home> ", Prompt);
        Assert.Equal("The directory doesn't exist", Run("cd nowhere")[^2]);
        Assert.Equal("The cd command require 2 args", Run("cd")[^2]);
        Run("cd ..", "cd ..");
        Assert.Equal("C:\\root> ", Prompt); // cd .. at root stays
    }

    [Fact]
    public void LsListsTheCurrentOrANamedDirectory()
    {
        // On a fresh start the root holds home, then bin; Skip and SkipLast drop the first line
        // and the prompt.
        Assert.Equal(new[] { "\\home", "\\bin" }, Run("ls").Skip(1).SkipLast(1));
        Assert.Equal("\\desktop", Run("ls home")[^2]);
        Assert.Equal("The directory doesn't exist", Run("ls nowhere")[^2]);
    }

    [Fact]
    public void MkdirMakesADirectoryOnce()
    {
        Assert.Equal("\\docs", Run("mkdir docs", "ls")[^2]);
        Assert.Equal("The dir or file already exist", Run("mkdir docs")[^2]);
    }

    [Fact]
    public void MkfileMakesATextFileWithItsIconOnce()
    {
        Run("cd home", "cd desktop", "mkfile note hello world");
        // mkfile adds .txt to the name and appends the node to the current directory's children.
        Assert.Equal("note.txt", VirtualFileSystem.current_path.child_nodes.Last().name);
        // The new file's icon appears at once, after the three programs.
        Assert.Equal(new[] { "Console.exe", "MiniGame.exe", "???.exe", "note.txt" }, Host.Icons());
        Assert.Equal("The dir or file already exist", Run("mkfile note again")[^2]);
        Assert.Equal("The mkfile command require 2 args", Run("mkfile note")[^2]);
    }

    [Fact]
    public void CatReadsTextFilesOnly()
    {
        Assert.Equal("hello world", Run("mkfile note hello world", "cat note")[^2]);
        Assert.Equal("File not found", Run("cat missing")[^2]);
        // cat d looks for d.txt, which mkdir made as a directory, so the name matches but the type
        // does not.
        Assert.Equal("Not a Txt", Run("mkdir d.txt", "cat d")[^2]);
    }

    [Fact]
    public void ClearKeepsOnlyTheInputLine()
    {
        // The stub loop writes script and coroutine exceptions to Console.Error, so an empty
        // capture shows that clearing mid-answer raised none.
        TextWriter log = Console.Error;
        var errors = new StringWriter();
        Console.SetError(errors);
        Run("ls");
        Host.Find<TerminalManager>().terminalInput.text = "help"; // cleared while its answer is typed
        Input.pressed.Add(KeyCode.Return);
        Host.Frames(1);
        List<string> lines = Run("clear");
        Console.SetError(log);
        Assert.Equal(new[] { "C:\\root> " }, lines);
        Assert.Equal("", errors.ToString());
    }

    [Fact]
    public void UpArrowRecallsTheLastCommandAndDownArrowEmptiesTheInput()
    {
        // :key up fills the input with the last command entered.
        Run("ls", ":key up");
        Assert.Equal("ls", Host.Find<TerminalManager>().terminalInput.text);
        Run(":key down");
        Assert.Equal("", Host.Find<TerminalManager>().terminalInput.text);
    }

    [Fact]
    public void SudoNeedsThePassword()
    {
        // CheckPassword writes the sudo key only for the right password, so after a wrong one
        // GetInt reads its default, 0.
        Assert.Equal("Wrong password", Run("sudo wrong")[^2]);
        Assert.Equal(0, PlayerPrefs.GetInt("sudo"));
        Assert.Equal("You're sudo now!!!", Run("sudo unityos")[^2]);
        Assert.Equal(1, PlayerPrefs.GetInt("sudo"));
    }

    [Fact]
    public void ProgramsRunFromTheDesktopAndTheSimulationNeedsSudo()
    {
        // Without sudo, ???.exe opens an error window; with it, the scene switches to build index
        // 3, so Host.Start brings back the desktop before MiniGame.exe is tried.
        Run("cd home", "cd desktop", "./???.exe");
        Assert.Equal("ErrorWindow", Host.Windows().Last());
        Run("sudo unityos", "./???.exe");
        Assert.Equal(3, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);

        Host.Start();
        Run("cd home", "cd desktop", "./MiniGame.exe");
        Assert.NotNull(Host.Find<PlayerMovement2>());
    }

    [Fact]
    public void ShutdownFromTheTerminalQuits()
    {
        Assert.Equal("Shutting Down", Run("shutdown")[^2]);
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void DesktopIconsOpenTheirFileOrRunTheirProgram()
    {
        Assert.Equal(new[] { "Console.exe", "MiniGame.exe", "???.exe" }, Host.Icons());
        // note.txt gets an icon because it is made in home/desktop; cd .. then moves the terminal
        // away before the click.
        Run("cd home", "cd desktop", "mkfile note hello world", "cd ..", ":click note.txt");
        Assert.Equal("Txt: \"hello world\"", Host.Windows().Last());
        Run(":click ???.exe");
        Assert.Equal("ErrorWindow", Host.Windows().Last());
        // GridManagement.Run set the current path to the desktop for the program and then restored
        // it, so the prompt still shows home.
        Assert.Equal("C:\\root\\home> ", Prompt);
        Run(":click MiniGame.exe");
        Assert.NotNull(Host.Find<PlayerMovement2>());
    }

    [Fact]
    public void TaskbarShowsOpenWindowsAndBringsOneToTheTop()
    {
        Assert.Equal(new[] { "Terminal [Terminal]" }, Host.Tasks());
        Run(":click ???.exe", "cd home", "cd desktop", "mkfile note hi", ":click note.txt");
        Assert.Equal(new[] { "Terminal [Terminal]", "ErrorWindow [ErrorWindow]", "Txt [Txt, material taskbar]" }, Host.Tasks());
        // Windows().Last() is the window on top, and the task click has put the terminal there.
        Run(":click Terminal");
        Assert.Equal("Terminal", Host.Windows().Last());
    }

    [Fact]
    public void ClockShowsTheTime()
    {
        // The minute can turn over during the frame, so either reading passes.
        string before = DateTime.Now.ToString("HH:mm");
        Host.Frames(1);
        Assert.Contains(Host.Find<Clock>().timeText.text, new[] { before, DateTime.Now.ToString("HH:mm") });
    }

    [Fact]
    public void ShutdownButtonQuitsAndTheCursorIsTheManagers()
    {
        Assert.Same(Manager.Instance.cursorSprite, Cursor.current);
        Run(":click Shutdown");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void OtherArgumentCountsAreRefused()
    {
        Assert.Equal("The mkdir command require 1 args", Run("mkdir")[^2]);
        Assert.Equal("The cat command require 1 args", Run("cat a b")[^2]);
        Assert.Equal("The cd command require 0 args", Run("ls a b")[^2]);
        Assert.Equal("The cd command require 0 args", Run("clear x")[^2]);
        Assert.Equal("The sudo command require 1 args", Run("sudo")[^2]);
    }

    [Fact]
    public void OnlyDesktopFilesAreReadAndOnlyExesRun()
    {
        Run("mkfile note hello");
        // ReadDesktopFile looks only in home/desktop, and the note was made in root.
        Assert.Equal("File not found", VirtualFileSystem.ReadDesktopFile("note"));
        // RunExe looks in the current directory, root here: note.txt is found but is no exe, and
        // MiniGame.exe is not there.
        Assert.Equal("Not a exe", VirtualFileSystem.RunExe("./note.txt"));
        Assert.Equal("File not found", VirtualFileSystem.RunExe("./MiniGame.exe"));
    }
}
