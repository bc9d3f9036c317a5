/*
 * Drives Program as Main does, with Console.Out sent into a StringWriter so each test can read
 * what was printed. xUnit builds a new Tests instance for each test, so each test gets a fresh
 * Program that has already run Start.
 */
using System.Diagnostics;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Tests
{
	readonly StringWriter output = new StringWriter();
	readonly Program program = new Program();

	public Tests()
	{
		Console.SetOut(output);
		program.Start();
	}

	/// <summary>
	/// Returns only what the action prints, by noting the buffer length before the action runs.
	/// </summary>
	string Printed(Action action)
	{
		int start = output.GetStringBuilder().Length;
		action();
		return output.ToString().Substring(start);
	}

	string Run(string command) => Printed(() => program.Command(command));

	[Fact]
	public void GridIsFilledFromTheAdServiceList()
	{
		// Expected cells step 230 in x across five columns, then the sixth starts a new row 300
		// lower.
		Assert.Contains(@"0 at (-460, 0): Word Garden, icon 64x64
1 at (-230, 0): Block Tower, icon 128x128
2 at (0, 0): Color Flow, icon 96x48
3 at (230, 0): Math Maze, icon 64x64
4 at (460, 0): Pipe Link, icon 128x128
5 at (-460, -300): Dot Rush, icon 96x48
", output.ToString());
		Transform grid = program.mainContainer.transform.GetChild(0);
		Assert.All(Enumerable.Range(0, 6), i => Assert.True(grid.GetChild(i).GetComponent<Button>().enabled));
	}

	[Fact]
	public void AppButtonOpensItsOwnStorePage()
	{
		Assert.Equal("AudioSource.Play\nhttps://play.google.com/store/apps/details?id=com.example.blocktower\nOpenURL https://play.google.com/store/apps/details?id=com.example.blocktower\n", Run("click 1"));
	}

	[Fact]
	public void PrivacyButtonOpensThePolicy()
	{
		Assert.Contains("OpenURL http://privacy.example/2018/02/privacy-policy.html\n", Run("click Privacy"));
	}

	[Fact]
	public void PlayLoadsStartAfterThreeSecondsAndShowsTheAd()
	{
		Stopwatch clock = Stopwatch.StartNew();
		// Play prints nothing at once; its output comes from delayed calls that
		// MonoBehaviour.invoked tracks.
		Assert.Equal("", Run("click Play"));
		Task.WaitAll(MonoBehaviour.invoked.ToArray());
		Assert.True(clock.Elapsed.TotalSeconds > 2.9);
		Assert.Contains("LoadScene Start\nInterstitial ad shows", output.ToString());
	}

	[Fact]
	public void MouseButtonsMoveTheList()
	{
		// Each command runs 60 frames, which is one second at the fixed frame time.
		Assert.Equal("Container y 10\n", Run("mouse 2 60"));
		Assert.Equal("Container y 0\n", Run("mouse 0 60"));
	}

	[Fact]
	public void FirstStartReportsTheInstallAndTheNextDoesNot()
	{
		// Removing the saved file lets the first Start see an empty key; the second Program then
		// reads the line that the first one appended.
		File.Delete("PlayerPrefs.txt");
		Assert.Contains("POST http://adservice.example/prank_adservice/updatedownloadcount.php", Printed(new Program().Start));
		string next = Printed(new Program().Start);
		Assert.Contains("Already installed", next);
		Assert.DoesNotContain("updatedownloadcount", next);
	}
}
