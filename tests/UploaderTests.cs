/*
 * Uploads a question file through the uploader scene, checks that the database node then holds the
 * same questions, and starts a server on that node to confirm it loads them into its rounds and
 * page settings.
 */
using System.IO;
using System.Linq;
using Xunit;

/// <summary>The question uploader, run through the uploader scene.</summary>
public class UploaderTests
{
    [Fact]
    public void UploaderWritesTheFileAsTheQuestionSetThatAServerThenRuns()
    {
        string file = ModeratorTests.Data("upload-questions.json");
        string node = Path.Combine(SceneFixture.DatabaseRoot, "questionSet.json");
        // Removing an earlier node keeps a leftover file from passing the comparison below.
        if (File.Exists(node)) { File.Delete(node); }

        UploaderScene.Build(file, SceneFixture.Options("questions", ModeratorTests.Data("moderator-questions.json"))).Run();
        Assert.Equal(ModeratorTests.Questions(file), ModeratorTests.Questions(node));

        // A server pointed at the node runs the uploaded questions
        Host.Begin(SceneFixture.Options("questions", node));
        Host.StartServer(Host.NetworkManager());
        var gameState = GameStateInterface.instance;
        // The rounds are checked only once the list is non-empty.
        ModeratorTests.StepUntil(() => gameState.pageRounds.Count > 0);
        Assert.Equal(new[] { 0, 1, 2, 0, 1 }, gameState.pageRounds.ToArray());
        Assert.Equal("Rank these mountains by height, highest first.", gameState.pageSettings[3].text);
    }
}
