// The start: does what the editor's scene and Play button do, on the engine stand-in in stubs/.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static void Main(string[] args)
    {
        // The last frames= argument wins, minus its 7-letter prefix; with none, the run lasts 600
        // frames, which is ten seconds at the 1/60 step used below.
        int frames = int.Parse(args.LastOrDefault(a => a.StartsWith("frames="))?.Substring(7) ?? "600"), n = 0;
        SceneManager.scenes = [() => Scene0(args)];
        Application.isPlaying = true;
        SceneManager.LoadSceneAsync(0);
        // The loop stops early once Quit clears isPlaying, and n is still incremented for that
        // frame, so n counts it.
        for (; n < frames && Application.isPlaying; n++) Application.Frame(1f / 60);
        if (!Application.isPlaying) Console.WriteLine($"quit after {n} frames");
        foreach (var o in SceneManager.objects)
            foreach (var rb in o.components.OfType<Rigidbody>())
                Console.WriteLine($"body at {o.transform.position} rotated {o.transform.rotation.eulerAngles} moving {rb.velocity}");
    }

    static void Scene0(string[] settings)
    {
        var prefab = new GameObject();
        // The prefab is never added to the scene objects, so its own behaviour gets no Start or
        // Update, and only copies added to the scene run.
        typeof(Test01_Physics_Behaviour).GetField("rb", Application.All).SetValue(prefab.AddComponent<Test01_Physics_Behaviour>(), prefab.AddComponent<Rigidbody>());
        var pawn = new GameObject().AddComponent<TestsPawn>();
        pawn.actorBPToSpawn = prefab;
        pawn.minSpawnPosRandom = new Vector3(-10, 5, -10);
        pawn.maxSpawnPosRandom = new Vector3(10, 15, 10);
        pawn.maxSpawnRotRandom = 360 * Vector3.one;
        // Each argument naming a public TestsPawn field overrides the defaults above, converted to
        // that field's type, and others, such as frames, are skipped.
        foreach (var kv in settings.Select(a => a.Split('=')))
            if (typeof(TestsPawn).GetField(kv[0]) is { } f) f.SetValue(pawn, Convert.ChangeType(kv[1], f.FieldType));
        SceneManager.objects.Add(pawn.gameObject);
        Console.WriteLine("scene 0 loaded");
    }
}
