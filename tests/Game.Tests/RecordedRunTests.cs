using UnityEngine;
using Xunit;

// A recorded run (the Lobi.Rec setting, the consent given, the belt's record button, the recorder the Lobi stand-in) to
// its end: cleared, the result's upload of the movie; given up, the movie screen's upload and its Next on to the result.
public class RecordedRunTests : System.IDisposable
{
	const string Movie = "GameManager/_dialogGameOver/movieGameObject";

	public void Dispose()
	{
		Configure.Parse("Lobi.Rec=false");
		BehindTheCheck.End();
	}

	static LobiRecManager Recorder { get { return LobiRecManager.Instance; } }

	static void RecordedRun()
	{
		DungeonSelectTests.RecordedRun("buttonStartRec");
		Assert.True(Recorder.IsRecording);
	}

	[Fact]
	public void AClearedRecordedRunsResultUploadsTheMovie()
	{
		RecordedRun();
		RewardTests.ClearTheCave();	// the result touched through, its Next usable
		Assert.False(Recorder.IsRecording);	// stopped there, and the upload offered
		int uploads = Recorder.UploadRequests;
		GameRunTests.Tap("Camera/Button (Upload)");
		Assert.Equal(uploads + 1, Recorder.UploadRequests);
	}

	[Fact]
	public void AGivenUpRecordedRunsMovieScreenUploadsTheMovieAndGoesOnToTheResult()
	{
		RecordedRun();
		GameRunTests.StarveAndGiveUp();
		Assert.False(Recorder.IsRecording);
		Assert.NotNull(GameObject.Find(Movie));	// the movie screen instead of the result
		int uploads = Recorder.UploadRequests;
		GameRunTests.Tap(Movie + "/Button(Upload)");
		Assert.Equal(uploads + 1, Recorder.UploadRequests);
		GameRunTests.Tap(Movie + "/Button(Next)");
		GameRunTests.ResultThenHome();
	}
}
