using System;
using System.Globalization;
using System.Text;
using Creative.Win32.Device.Audio;

// Lists the playback and recording devices, sets the active playback device's master volume and
// mute and reads them back, then plays a .wav file, printing each call's result code.
// Arguments: VOLUME (0 to 100) MUTE (true or false) FILE.wav
double dbVolume = double.Parse(args[0], CultureInfo.InvariantCulture);
bool bMute = bool.Parse(args[1]);
Console.WriteLine($"InitDeviceMgr: {Playback.InitDeviceMgr()}");

StringBuilder stName = new StringBuilder(Playback.MAX_DEVPATH_LENGTH);
for (uint uID = 0; uID < Playback.GetDeviceCount(); uID++)
{
    int iResult = Playback.GetDevice(uID, stName, stName.Capacity);
    Console.WriteLine($"playback device {uID}: {stName} (GetDevice: {iResult})");
}
for (uint uID = 0; uID < Recording.GetDeviceCount(); uID++)
{
    int iResult = Recording.GetDevice(uID, stName, stName.Capacity);
    Console.WriteLine($"recording device {uID}: {stName} (GetDevice: {iResult})");
}
Console.WriteLine($"active playback device: {Playback.GetActiveDevice()}");

uint iLineID = 0;
int iLineResult = Playback.GetControlLineID(0, stName, stName.Capacity, ref iLineID);
Console.WriteLine($"master line {iLineID}: {stName} (GetControlLineID: {iLineResult})");
Console.WriteLine($"SetVolume({dbVolume}): {Playback.SetVolume(iLineID, dbVolume)}");
Console.WriteLine($"SetMute({bMute}): {Playback.SetMute(iLineID, bMute)}");
double dbRead = 0;
bool bRead = false;
Console.WriteLine($"GetVolume: {Playback.GetVolume(iLineID, ref dbRead)} volume {dbRead}");
Console.WriteLine($"GetMute: {Playback.GetMute(iLineID, ref bRead)} mute {bRead}");
Console.WriteLine($"PlayFile({args[2]}): {Playback.PlayFile(args[2], 0)}");
