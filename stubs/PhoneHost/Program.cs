// PhoneHost: the stand-in for the phone and Xamarin.Forms' Android platform, the app's start
// here. It prints the screen after every step and reads typed commands, one a line:
// go ROUTE, tap TEXT, type N TEXT, swipe left|right, back, quit; while an alert, action sheet or
// prompt waits, the line is the answer.
using PhoneHost;

using var phone = new Phone();
Console.Write(phone.Start());
string line;
while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
{
    if (line.Trim().Length == 0)
        continue;
    Console.WriteLine("> " + line.Trim());
    Console.Write(phone.Do(line));
}
