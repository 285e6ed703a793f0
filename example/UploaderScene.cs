using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>The uploader scene: QuestionUploader with a question-set file and its DatabaseAccessor.</summary>
public class UploaderScene
{
    public QuestionUploader uploader;

    public static UploaderScene Build(string file, Dictionary<string, string> options)
    {
        EngineLoop.Reset();
        EngineLoop.Initialize();

        // QuestionUploader.EnableDatabase activates it
        var database = new GameObject("DatabaseAccessor");
        database.SetActive(false);
        database.AddComponent<Mirror.NetworkIdentity>();
        database.AddComponent<DatabaseAccessor>().questionSetURL = Host.ToURL(Host.Option(options, "questions", Host.SampleQuestionsURL));

        var g = new GameObject("Question Uploader");
        g.SetActive(false);
        var scene = new UploaderScene { uploader = g.AddComponent<QuestionUploader>() };
        scene.uploader.database = database.GetComponent<DatabaseAccessor>();
        scene.uploader.questionSet = JsonConvert.DeserializeObject<SessionSettings>(File.ReadAllText(file));
        g.SetActive(true);
        return scene;
    }

    /// <summary>Runs until the database is ready, ticks the upload flag as a user would, and runs a few frames more.</summary>
    public void Run()
    {
        for (int frame = 0; uploader.database.firebase == null; frame++)
        {
            if (frame == 600)
            {
                Debug.LogError("Uploader: the database did not become ready; nothing uploaded");
                return;
            }
            EngineLoop.Step();
        }
        uploader.uploadNextFrame = true;
        EngineLoop.Run(10);
        Debug.Log($"Uploader: {uploader.questionSet.questions.Count} questions uploaded as questionSet");
    }
}
