/*
 * Holds a gift's name, description, int type, image name and image data kept as a string.
 */
using System;

namespace Model
{
    public class UserGiftsInfo
    {
        public string GiftsDescription { get; set; }
        public string GiftsImageName { get; set; }
        public string GiftsName { get; set; }
        public int GiftsType { get; set; }
        public Guid Guid { get; set; }
        public string ImageByte { get; set; }
    }
}
