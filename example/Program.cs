// The start: plays the host's part for the Main_Menu scene. It builds MainMenu and Settings with
// their objects as the scene would, clicks through the menu and runs frames until a scene loads.
using System;
using System.Linq;
using UnityEngine;

MainMenu menu = Host.Spawn<MainMenu>();
Settings settings = Host.Spawn<Settings>();
menu.musicVol = 1;
GameObject[] panels = { menu.play, menu.opt, menu.creds, menu.exit, menu.logo, menu.back, menu.settings, menu.credits, menu.clickblock };
foreach (GameObject panel in new[] { menu.back, menu.settings, menu.credits, menu.clickblock })
{
    panel.SetActive(false);
}

void Show(string step) => Console.WriteLine($"{step}: showing {string.Join(", ", panels.Where(p => p.active).Select(p => p.name))}; "
    + $"AudioListener.volume {AudioListener.volume:0.##}, music volume {menu.music.volume:0.##}");

Host.Frame();
Show("Main_Menu");
menu.Options();
Show("Options clicked");
settings.volumeSlider.value = 0.5f;
settings.SaveVolume();
Show("volume slider at 0.5, saved");
menu.Back();
Show("Back clicked");
menu.StartGame();
Show("StartGame clicked");
for (int frame = 1; Host.Scene == null; frame++)
{
    Host.Frame();
    if (frame % 30 == 0)
    {
        Show($"{frame / 60f:0.0} s later");
    }
}
Console.WriteLine($"scene loaded: {Host.Scene}");
