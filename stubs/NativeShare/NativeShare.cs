// Stand-in for the NativeShare plugin: Share() prints one line saying what it would share (file, subject, text).
using System;

public class NativeShare
{
    string file;
    string subject = "";
    string text = "";

    public NativeShare AddFile(string filePath, string mime = null)
    {
        file = filePath;
        return this;
    }

    public NativeShare SetSubject(string subject)
    {
        this.subject = subject ?? "";
        return this;
    }

    public NativeShare SetText(string text)
    {
        this.text = text ?? "";
        return this;
    }

    public void Share()
    {
        Console.WriteLine("NativeShare: would share file \"" + (file ?? "") + "\", subject \"" + subject + "\", text \"" + text + "\"");
    }
}
