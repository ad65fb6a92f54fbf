// Stand-in for the NativeShare plug-in (the plug-in is not available here): prints what would be shared.
using System;

public class NativeShare
{
    string title = "", subject = "", text = "";

    public NativeShare SetTitle(string title) { this.title = title; return this; }
    public NativeShare SetSubject(string subject) { this.subject = subject; return this; }
    public NativeShare SetText(string text) { this.text = text; return this; }
    public void Share() => Console.WriteLine("[NativeShare] " + title + " / " + subject + " / " + text);
}
