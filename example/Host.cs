/*
 * Drives a loaded scene from text command lines, one frame of 0.02 s at a time. The constructor
 * resets global time and cursor state, loads the scene, runs a frame and prints. Run then parses a
 * line and lets Command change input, call a component method or move an object. Command runs the
 * frames the line asks for, and Run prints again. All frames go through Frames or Move, which both
 * stop once quit is set by the application quitting. The static constructor hands each loaded
 * scene's name to Scenes.Build.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part: loads a scene, runs frames of 0.02 s for each command line, and prints
/// what the scene shows.
/// </summary>
public class Host
{
    const float frameTime = 0.02f;
    readonly TextWriter output;
    public bool quit;

    static Host()
    {
        // A static constructor runs once, so this handler is subscribed once however many hosts
        // are made.
        SceneManager.sceneLoaded += scene => Scenes.Build(scene.name);
    }

    public Host(string sceneName, TextWriter output)
    {
        this.output = output;
        // Time scale and cursor are global, so whatever an earlier scene left, such as a pause,
        // would otherwise carry into this one.
        Time.timeScale = 1f;
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;
        GameData.Reset();
        Application.quitting += () => quit = true;
        SceneManager.LoadScene(sceneName);
        Frames(frameTime);
        Print();
    }

    public void Run(string line)
    {
        // Repeated spaces give no empty words; a blank line runs no command but still prints.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // A parse failure or missing word, such as IndexOutOfRange or Format, is reported as a bad
        // value with nothing printed. TargetInvocationException passes through; it is how Click's
        // Invoke wraps an exception from the clicked method.
        try
        {
            if (words.Length > 0 && !Command(words))
            {
                output.WriteLine("unknown command: " + line);
                return;
            }
        }
        catch (Exception e) when (!(e is TargetInvocationException))
        {
            output.WriteLine("bad value: " + line);
            return;
        }
        Print();
    }

    bool Command(string[] words)
    {
        string name = words.Length > 1 ? words[1] : null;
        switch (words[0])
        {
            case "key":
            case "hold":
                // Checking the names first rejects numeric text, which Enum.Parse alone would
                // accept, and a null name.
                KeyCode key = Enum.GetNames<KeyCode>().Contains(name) ? Enum.Parse<KeyCode>(name) : throw new ArgumentException(name);
                Input.SetKey(key, true);
                // For example "hold E 0.5" holds for 25 frames, then one more frame runs so the
                // release is seen.
                Frames(words[0] == "key" ? frameTime : Number(words[2]));
                Input.SetKey(key, false);
                Frames(frameTime);
                return true;
            case "axis":
                // An axis name may have a space, as "Mouse X" has.
                string axis = string.Join(" ", words.Skip(1).Take(words.Length - 3));
                // For "axis Mouse X 1 0.1" the axis is "Mouse X" with value 1 for 5 frames; it
                // goes back to 0 with no extra frame.
                Input.SetAxis(axis, Number(words[words.Length - 2]));
                Frames(Number(words[words.Length - 1]));
                Input.SetAxis(axis, 0f);
                return true;
            case "wait":
                Frames(Number(name));
                return true;
            case "click":
                Click(name, words.Skip(2).Select(v => (object)bool.Parse(v)).ToArray());
                Frames(frameTime);
                return true;
            case "touch":
            case "leave":
                Touch(name, words[0] == "touch");
                Frames(frameTime);
                return true;
            case "move":
                Move(GameObject.Find(name).transform, new Vector3(Number(words[2]), Number(words[3]), Number(words[4])), Number(words[5]));
                return true;
            case "xr":
                Scenes.Controller(name, words[2], words.Length > 3 ? Number(words[3]) : 0f);
                Frames(frameTime);
                return true;
        }
        return false;
    }

    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    void Frames(float seconds)
    {
        // At least one frame. 0.5 s gives 25. 0.01 s gives Math.Round(0.5) = 0 by round-to-even,
        // which is raised to 1.
        for (int i = Math.Max(1, (int)Math.Round(seconds / frameTime)); i > 0 && !quit; i--)
        {
            PlayerLoop.RunFrame(frameTime);
        }
    }

    // As the scene's button or toggle wired to the first component that has the method would.
    static void Click(string methodName, object[] values)
    {
        MethodInfo method = null;
        // Search is depth-first and includes inactive objects. FirstOrDefault stops at the first
        // component whose type has a public method of that name, so method keeps that match.
        Component target = Objects().SelectMany(o => o.GetComponents<MonoBehaviour>())
            .FirstOrDefault(c => (method = c.GetType().GetMethod(methodName)) != null);
        // With no match, both are null and this throws, which is reported as a bad value.
        method.Invoke(target, values);
    }

    // The ball starts or stops touching the object with that tag; the contact's normal is its forward.
    // As the engine's solver does first, a solid takes out the ball's motion along the normal.
    static void Touch(string tag, bool starts)
    {
        GameObject ball = GameObject.Find("Ball");
        Rigidbody body = ball.GetComponent<Rigidbody>();
        Collider other = GameObject.FindWithTag(tag).GetComponent<Collider>();
        Vector3 normal = other.transform.forward, arrived = body.velocity;
        string message = (other.isTrigger ? "OnTrigger" : "OnCollision") + (starts ? "Enter" : "Exit");
        if (starts && !other.isTrigger)
        {
            // For arrived (0, 0, 3) and normal (0, 0, -1), the reflection is (0, 0, -3) and the
            // average is zero.
            body.velocity = (arrived + Vector3.Reflect(arrived, normal)) / 2f;
        }
        // A trigger receives the collider. A solid receives a Collision carrying the normal and
        // the negated velocity from before the contact.
        ball.SendMessage(message, other.isTrigger ? other : new Collision(other, normal, -arrived));
    }

    // In a straight line, a step each frame, as a tracked controller or the headset moves.
    void Move(Transform moved, Vector3 target, float seconds)
    {
        Vector3 start = moved.position;
        int frames = Math.Max(1, (int)Math.Round(seconds / frameTime));
        for (int i = 1; i <= frames && !quit; i++)
        {
            moved.position = start + (target - start) * ((float)i / frames);
            PlayerLoop.RunFrame(frameTime);
        }
    }

    static GameObject[] Objects()
    {
        return SceneManager.GetActiveScene().GetRootGameObjects().SelectMany(Tree).ToArray();
    }

    static GameObject[] Tree(GameObject root)
    {
        return new[] { root }.Concat(root.transform.Cast<Transform>().SelectMany(c => Tree(c.gameObject))).ToArray();
    }

    void Print()
    {
        output.WriteLine($"{SceneManager.GetActiveScene().name} | cursor {Cursor.lockState}, visible {Cursor.visible} | time scale {Time.timeScale}");
        // activeInHierarchy also leaves out objects under an inactive parent; newlines in text are
        // escaped so each object keeps one line.
        foreach (GameObject shown in Objects().Where(o => o.activeInHierarchy))
        {
            string line = $"  {shown.name} {shown.transform.position}";
            line += shown.GetComponent<Text>() is Text text ? $" \"{text.text.Replace("\n", "\\n")}\"" : "";
            line += shown.GetComponent<Rigidbody>() is Rigidbody body ? $" velocity {body.velocity}" : "";
            line += shown.GetComponent<Animator>() is Animator animator ? $" animator {animator}" : "";
            output.WriteLine(line);
        }
    }
}
