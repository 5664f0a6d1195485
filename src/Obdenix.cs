/*
 * The properties have private setters, so only the constructor assigns them, and it always assigns
 * the same fixed values.
 */
using System;

public class Obdenix
{
    public Obdenix()
    {
        Name = "Sample Author";
        Age = 34;
        Url = "http://www.sample-author.example";
    }

    public String Name { get; private set; }
    public Int32 Age { get; private set; }
    public String Url { get; private set; }
}
