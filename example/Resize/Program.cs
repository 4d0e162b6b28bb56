using System;
using Evneno.Jpeg;

// Opens the JPEG named first, halves its size and saves it under the second name.
class Program
{
    static int Main(string[] args)
    {
        if (args.Length != 2)
        {
            Console.Error.WriteLine("usage: Resize.exe input.jpg output.jpg");
            return 1;
        }

        JpegManager manager = new JpegManager();
        JpegImage image = manager.OpenImage(args[0]);
        image.Resize(Math.Max(1, image.Width / 2), Math.Max(1, image.Height / 2), 1);
        image.Save(args[1], JpegImageFormat.Jpeg);
        Console.WriteLine("{0} -> {1}: {2} x {3}", args[0], args[1], image.Width, image.Height);
        return 0;
    }
}
