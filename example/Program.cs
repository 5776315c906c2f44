// The start: does the engine's part. It builds the scene, runs frames and takes typed commands.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

Scene.Attach(args.Length > 0 ? args[0] : "");
Scene scene = new Scene(File.ReadAllText(args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "terms.txt")));
// The first frame, and the next, in which the terms menu has opened.
Scene.Wait(0.2f);
Print();
string line;
while (!Application.hasQuit && (line = Console.ReadLine()) != null)
{
    string[] command = line.Trim().Split(' ', 2);
    string argument = command.Length > 1 ? command[1] : "";
    if (command[0] == "click" && !Scene.Click(argument))
        Console.WriteLine("no click taken on " + argument);
    else if (command[0] == "cameras")
        Scene.Attach(argument);
    else if (command[0] == "link")
        scene.link.SetLink(argument);
    else if (command[0] != "click" && command[0] != "wait")
        Console.WriteLine("commands: click NAME, wait SECONDS, cameras CAMERA;CAMERA, link URL");
    // A frame after each command; wait runs frames for as long as it says.
    Scene.Wait(command[0] == "wait" ? float.Parse(argument, CultureInfo.InvariantCulture) : Engine.frameTime);
    Print();
}

void Print()
{
    Menu menu = scene.menuManager.currentMenu;
    Console.WriteLine($"  window: {Screen.width}x{Screen.height} {(Screen.fullScreen ? "full screen" : "windowed")}");
    Console.WriteLine("  menu: " + (menu != null && menu.isOpen ? menu.name : "none"));
    Console.WriteLine("  interface: " + (scene.interfaceGroup.interactable ? "takes clicks" : "takes no clicks"));
    Console.WriteLine("  feed: " + (scene.Playing ?? "none"));
    Console.WriteLine(scene.bottomBar.activeSelf ? $"  buttons: Camera \"{Scene.Label(scene.cameraButton)}\", Zoom \"{Scene.Label(scene.zoomButton)}\"" : "  bottom bar: hidden");
    foreach (GameObject panel in new[] { scene.cameraPanel, scene.zoomPanel }.Where(p => p.activeSelf))
        Console.WriteLine($"  {panel.name}: " + string.Join(", ", panel.transform.Cast<Transform>().Select(b => Scene.Label(b))));
}
