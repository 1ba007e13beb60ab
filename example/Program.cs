using System;
using System.Drawing;
using ImageManager;

internal static class Program
{
    private static int Main(string[] args)
    {
        Image image = Image.FromFile(args[0]);
        IImagePersister persister = new Factory().CreateImagePersister();
        persister.Quality = short.Parse(args[2]);
        try
        {
            if (args.Length > 4)
            {
                persister.Save(image, args[1], new Size(int.Parse(args[3]), int.Parse(args[4])), args.Length > 5 && args[5] == "keep");
            }
            else
            {
                persister.Save(image, args[1]);
            }
        }
        catch (SavePhotoFailedException exception)
        {
            Console.WriteLine(exception.SavePhotoFailureReason);
            return 1;
        }
        return 0;
    }
}
