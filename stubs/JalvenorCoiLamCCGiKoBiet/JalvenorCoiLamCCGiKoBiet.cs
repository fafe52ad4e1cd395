// Stand-in for JalvenorCoiLamCCGiKoBiet, an event receiver whose code is not in the files: prints each event as one line.
using System;

public class JalvenorCoiLamCCGiKoBiet
{
    static JalvenorCoiLamCCGiKoBiet theInstance;

    /// <summary>The receiver, made on first use.</summary>
    public static JalvenorCoiLamCCGiKoBiet instance => theInstance ??= new JalvenorCoiLamCCGiKoBiet();

    /// <summary>An arrow (or count of arrows) was fired.</summary>
    public void OnFireArrow(int count) => Console.WriteLine("JalvenorCoiLamCCGiKoBiet.OnFireArrow " + count);

    /// <summary>A store was opened.</summary>
    public void OnStartShop() => Console.WriteLine("JalvenorCoiLamCCGiKoBiet.OnStartShop");
}
