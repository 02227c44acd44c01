// Stand-in for XNA's graphics and content on the phone: the device and viewport, textures and fonts
// loaded by asset name from the app's Content folder (a PNG's size read from its header), and a
// SpriteBatch that records what each frame draws so the host can show it. Nothing is rendered.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework.Graphics
{
    public struct Viewport
    {
        public Viewport(int x, int y, int width, int height) : this()
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        public int X { get; set; }
        public int Y { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }

        public Rectangle TitleSafeArea
        {
            get { return new Rectangle(X, Y, Width, Height); }
        }
    }

    public interface IGraphicsDeviceService
    {
        GraphicsDevice GraphicsDevice { get; }
    }

    public class GraphicsDevice
    {
        public GraphicsDevice(Viewport viewport)
        {
            Viewport = viewport;
        }

        public Viewport Viewport { get; set; }

        internal bool SharingMode { get; set; }

        public void Clear(Color color)
        {
        }
    }

    public static class GraphicsDeviceExtensions
    {
        public static void SetSharingMode(this GraphicsDevice device, bool enabled)
        {
            device.SharingMode = enabled;
        }
    }

    public class Texture2D : IDisposable
    {
        public Texture2D(GraphicsDevice graphicsDevice, int width, int height)
        {
            Width = width;
            Height = height;
            Name = string.Empty;
        }

        public string Name { get; set; }
        public int Width { get; private set; }
        public int Height { get; private set; }

        public Rectangle Bounds
        {
            get { return new Rectangle(0, 0, Width, Height); }
        }

        public void Dispose()
        {
        }
    }

    public class SpriteFont
    {
        public string Name { get; internal set; }
    }

    /// <summary>Records each frame's drawings: textures by asset name and where, and texts.</summary>
    public class SpriteBatch : IDisposable
    {
        private static List<string> _current = new List<string>();

        public SpriteBatch(GraphicsDevice graphicsDevice)
        {
            GraphicsDevice = graphicsDevice;
        }

        /// <summary>What the last finished frame drew.</summary>
        internal static IReadOnlyList<string> LastFrame { get; private set; } = new List<string>();

        public GraphicsDevice GraphicsDevice { get; private set; }

        public void Begin()
        {
            // Begin and End are not checked here; the real SpriteBatch throws on a second Begin
            // before End, or on a Draw outside them.
            _current = new List<string>();
        }

        public void End()
        {
            LastFrame = _current;
        }

        public void Draw(Texture2D texture, Vector2 position, Color color)
        {
            _current.Add(string.Format(CultureInfo.InvariantCulture, "texture {0} at {1},{2}", texture.Name, position.X, position.Y));
        }

        public void Draw(Texture2D texture, Rectangle destinationRectangle, Rectangle? sourceRectangle, Color color)
        {
            _current.Add(string.Format(CultureInfo.InvariantCulture, "texture {0} at {1},{2} size {3}x{4}", texture.Name,
                destinationRectangle.X, destinationRectangle.Y, destinationRectangle.Width, destinationRectangle.Height)
                + (sourceRectangle.HasValue ? string.Format(CultureInfo.InvariantCulture, " from {0},{1}", sourceRectangle.Value.X, sourceRectangle.Value.Y) : string.Empty));
        }

        public void DrawString(SpriteFont spriteFont, string text, Vector2 position, Color color)
        {
            _current.Add(string.Format(CultureInfo.InvariantCulture, "text \"{0}\" at {1},{2}", text, position.X, position.Y));
        }

        public void Dispose()
        {
        }

        internal static void ClearFrames()
        {
            LastFrame = new List<string>();
        }
    }

    /// <summary>Gives a texture of the given size standing for the page's Silverlight elements.</summary>
    public class UIElementRenderer : IDisposable
    {
        public UIElementRenderer(UIElement rootElement, int textureWidth, int textureHeight)
        {
            Texture = new Texture2D(null, textureWidth, textureHeight) { Name = "UIElementRenderer" };
        }

        public Texture2D Texture { get; private set; }

        /// <summary>
        /// Nothing is drawn here, so Texture stays blank; the real renderer draws the element tree
        /// into it.
        /// </summary>
        public void Render()
        {
        }

        public void Dispose()
        {
        }
    }
}

namespace Microsoft.Xna.Framework.Content
{
    public class ContentLoadException : Exception
    {
        public ContentLoadException(string message) : base(message)
        {
        }
    }

    /// <summary>Loads &lt;root&gt;/&lt;asset&gt;.png, .wav or .spritefont from the app's output folder
    /// and caches each by name.</summary>
    public class ContentManager : IDisposable
    {
        private readonly Dictionary<string, object> _loaded = new Dictionary<string, object>();

        public ContentManager(IServiceProvider serviceProvider, string rootDirectory)
        {
            if (serviceProvider == null) throw new ArgumentNullException("serviceProvider");
            ServiceProvider = serviceProvider;
            RootDirectory = rootDirectory;
        }

        public IServiceProvider ServiceProvider { get; private set; }

        public string RootDirectory { get; set; }

        public T Load<T>(string assetName)
        {
            object asset;
            if (_loaded.TryGetValue(assetName, out asset)) return (T)asset;

            // Raw .png, .wav or .spritefont files are read by asset name here, whereas the real
            // ContentManager loads compiled .xnb files.
            string basePath = Path.Combine(AppContext.BaseDirectory, RootDirectory, assetName.Replace('\\', '/'));
            if (typeof(T) == typeof(Texture2D))
            {
                var service = (IGraphicsDeviceService)ServiceProvider.GetService(typeof(IGraphicsDeviceService));
                if (service == null) throw new InvalidOperationException("No Graphics Device Service");
                byte[] header = ReadHeader(basePath + ".png", assetName);
                int width = (header[16] << 24) | (header[17] << 16) | (header[18] << 8) | header[19];
                int height = (header[20] << 24) | (header[21] << 16) | (header[22] << 8) | header[23];
                asset = new Texture2D(service.GraphicsDevice, width, height) { Name = assetName };
            }
            else if (typeof(T) == typeof(SoundEffect))
            {
                ReadHeader(basePath + ".wav", assetName);
                asset = new SoundEffect { Name = assetName };
            }
            else if (typeof(T) == typeof(SpriteFont))
            {
                ReadHeader(basePath + ".spritefont", assetName);
                asset = new SpriteFont { Name = assetName };
            }
            else
            {
                throw new ContentLoadException("Unsupported asset type " + typeof(T).Name + " for " + assetName);
            }

            _loaded[assetName] = asset;
            return (T)asset;
        }

        private static byte[] ReadHeader(string path, string assetName)
        {
            if (!File.Exists(path)) throw new ContentLoadException("Error loading \"" + assetName + "\". File not found.");
            var header = new byte[24];
            using (var stream = File.OpenRead(path))
            {
                stream.ReadAtLeast(header, header.Length, false);
            }
            return header;
        }

        public void Unload()
        {
            // Only the cache is forgotten here; the real Unload also disposes the loaded assets.
            _loaded.Clear();
        }

        public void Dispose()
        {
            Unload();
        }
    }
}
