/*
 * Lists the kinds of source an image can come from.
 */
namespace RalveLia
{
    public enum ImageSrcType
    {
        none = 0,
        local = 1,
        url = 2,
        dataImage = 3,
    }
}
