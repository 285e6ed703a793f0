using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The moderator scene: server and the moderator's view (ModeratorController with its page list).</summary>
public class ModeratorScene
{
    public NewNetworkManager network;
    public ModeratorController moderator;
    public Dictionary<string, Button> buttons = new Dictionary<string, Button>();

    public static ModeratorScene Build(Dictionary<string, string> options)
    {
        Host.Begin(options);
        var scene = new ModeratorScene { network = Host.NetworkManager() };
        Host.StartServer(scene.network);

        // One page of the list: QuestionDetailViewController and its three texts
        var row = Host.Prefab("QuestionDetailView");
        var detail = row.AddComponent<QuestionDetailViewController>();
        detail.questionText = Host.Child(row, "Question").AddComponent<TextMeshProUGUI>();
        detail.detailText = Host.Child(row, "Details").AddComponent<TextMeshProUGUI>();
        detail.statusText = Host.Child(row, "Status").AddComponent<TextMeshProUGUI>();
        Resources.Register("QuestionDetailView", row);

        var g = new GameObject("Moderator View");
        g.SetActive(false);
        g.AddComponent<Animator>();
        scene.moderator = g.AddComponent<ModeratorController>();
        scene.moderator.network = scene.network;
        scene.moderator.listContentParent = Host.Child(g, "List Content").transform;
        scene.moderator.subheader = Host.Child(g, "Subheader").AddComponent<TextMeshProUGUI>();
        scene.moderator.questionDetailViewPrefab = row;
        scene.AddButton(g, "reset", scene.moderator.ResetServer);
        scene.AddButton(g, "next", scene.moderator.OpenNextPage);
        scene.AddButton(g, "switch", scene.moderator.SwitchView);
        g.SetActive(true);
        return scene;
    }

    void AddButton(GameObject parent, string name, UnityEngine.Events.UnityAction onClick)
    {
        var button = Host.Child(parent, name).AddComponent<Button>();
        button.onClick.AddListener(onClick);
        buttons[name] = button;
    }

    /// <summary>One typed line: a button name, "upload FILE" or "print". False for an unknown command.</summary>
    public bool Command(string line)
    {
        string[] words = line.Split(' ', 2);
        // As Unity's event system does with a click handler, an exception in a command is logged and the frame goes on
        try
        {
            if (buttons.TryGetValue(words[0], out var button))
            {
                button.onClick.Invoke();
            }
            else if (words[0] == "upload" && words.Length > 1)
            {
                moderator.UploadQuestionSet(JsonConvert.DeserializeObject<SessionSettings>(File.ReadAllText(words[1].Trim())));
            }
            else if (words[0] == "print")
            {
                Console.WriteLine(string.Join(Environment.NewLine, View()));
            }
            else
            {
                return false;
            }
        }
        catch (Exception e) { Debug.LogException(e); }
        return true;
    }

    /// <summary>The view as text: the subheader, a row per page, the view's size.</summary>
    public List<string> View()
    {
        var view = new List<string> { "| " + moderator.subheader.text };
        foreach (var row in moderator.listContentParent.GetComponentsInChildren<QuestionDetailViewController>())
        {
            view.Add($"| {row.questionText.text} | {row.detailText.text} | {row.statusText.text}");
        }
        view.Add("| MaximizeQuestions: " + moderator.GetComponent<Animator>().GetBool("MaximizeQuestions"));
        return view;
    }
}
