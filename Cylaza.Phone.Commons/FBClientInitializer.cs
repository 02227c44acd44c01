/*
 * Holds the shared Facebook client that the login page creates after a successful sign-in,
 * together with the app id and permissions that page reads. The upload methods need that client: a
 * bitmap is encoded as JPEG into memory and posted as a photo to the signed-in user's photos.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Media.Imaging;
using Facebook;

namespace Cylaza.Phone.Commons
{
    /// <summary>
    /// Initializes current FBClient
    /// </summary>
    public static class FBClientInitializer
    {

        public static string AppId { get; set; }

        public static string[] RequestedPermissions { get; set; }

        public static string AuthenticationToken { get { return FbClient != null ? FbClient.AccessToken : null; } }

        public static bool IsInitialized { get { return !(FbClient == null); } }

        /// <summary>
        /// Internal representation of the FBClient
        /// </summary>
        public static Facebook.FacebookClient FbClient { get; internal set; }

        public static void SaveImageToFbAppLibrary(WriteableBitmap image)
        {
            // The pixel count only sets the stream's starting capacity; SaveJpeg writes at quality
            // 100 with orientation 0.
            using (MemoryStream stream = new MemoryStream(image.Pixels.Length))
            {

                image.SaveJpeg(stream, image.PixelWidth, image.PixelHeight, 0, 100);
                stream.Position = 0;

                SaveImageToFbAppLibrary(stream);
            }
        }

        public static void SaveImageToFbAppLibrary(MemoryStream imageStream)
        {
            // Throws until a sign-in has set FbClient.
            if (!IsInitialized) throw new NotImplementedException("FB client must be initialized first!");

            var client = FbClient;
            var data = imageStream.ToArray();

            FacebookMediaObject media = new FacebookMediaObject
            {
                ContentType = "image/jpeg",
                FileName = "image.jpg"
            }.SetValue(data);

            Dictionary<string, object> parameters = new Dictionary<string, object> { { "source", media } };

            // The post is only started here; its result is not observed.
            client.PostAsync("/me/photos", parameters);
        }

    }
}
