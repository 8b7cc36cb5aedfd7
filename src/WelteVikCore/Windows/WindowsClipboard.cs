using System.Runtime.InteropServices;

namespace WelteVikCore.Windows;

public static class WindowsClipboard
{
    private const uint CfDib = 8;
    private const uint GmemMoveable = 0x0002;
    private const int BitmapInfoHeaderSize = 40;

    [DllImport("user32.dll", SetLastError = true)]
    private static extern bool OpenClipboard(IntPtr newOwner);

    [DllImport("user32.dll", SetLastError = true)]
    private static extern bool EmptyClipboard();

    [DllImport("user32.dll", SetLastError = true)]
    private static extern IntPtr SetClipboardData(uint format, IntPtr memory);

    [DllImport("user32.dll", SetLastError = true)]
    private static extern bool CloseClipboard();

    [DllImport("kernel32.dll", SetLastError = true)]
    private static extern IntPtr GlobalAlloc(uint flags, UIntPtr bytes);

    [DllImport("kernel32.dll", SetLastError = true)]
    private static extern IntPtr GlobalLock(IntPtr memory);

    [DllImport("kernel32.dll", SetLastError = true)]
    private static extern bool GlobalUnlock(IntPtr memory);

    [DllImport("kernel32.dll", SetLastError = true)]
    private static extern IntPtr GlobalFree(IntPtr memory);

    /// <summary>
    /// Puts the pixels on the clipboard as a device-independent bitmap (CF_DIB). The rows go bottom
    /// row first and each pixel as B, G, R, A, as a bitmap with a positive height stores them.
    /// </summary>
    public static void SetBgraImage(byte[] bgra, int width, int height)
    {
        var dib = new byte[BitmapInfoHeaderSize + bgra.Length];
        using (var writer = new BinaryWriter(new MemoryStream(dib)))
        {
            writer.Write(BitmapInfoHeaderSize); // biSize
            writer.Write(width);
            writer.Write(height);
            writer.Write((short)1); // biPlanes
            writer.Write((short)32); // biBitCount
            writer.Write(0); // biCompression: BI_RGB
            writer.Write(bgra.Length); // biSizeImage
            // The resolution and palette fields stay zero.
        }

        bgra.CopyTo(dib, BitmapInfoHeaderSize);

        var memory = GlobalAlloc(GmemMoveable, (UIntPtr)dib.Length);
        Marshal.Copy(dib, 0, GlobalLock(memory), dib.Length);
        GlobalUnlock(memory);

        if (!OpenClipboard(IntPtr.Zero))
        {
            GlobalFree(memory);
            throw new InvalidOperationException($"Could not open the clipboard, error {Marshal.GetLastWin32Error()}");
        }

        EmptyClipboard();
        // The clipboard owns the memory once SetClipboardData succeeds.
        if (SetClipboardData(CfDib, memory) == IntPtr.Zero)
        {
            GlobalFree(memory);
        }

        CloseClipboard();
    }
}
