// The start: plays the Android device for the app. It launches the MainLauncher activity, then
// takes one command a line from standard input and prints the screen after each.
using AndroidStub;
using Infrastructure.BS;
using Presentation.Activities.Base;

Device.ScanAction = BarcodeScannerReceiver.ScanAction;
Console.Write(Device.Launch(typeof(InventoryActivity).Assembly));
for (string line; (line = Console.ReadLine()) != null;)
    Console.Write(Device.Do(line));
