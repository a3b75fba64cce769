/*
 * Declares plain enumerations across two namespaces; members take implicit zero-based values, and
 * one ClickType member is an alias of another.
 */
using System;

namespace CoreUI
{
    public enum AliType
    {
        上或左,
        中,
        下或右
    }
    [Serializable]
    public enum ClickType
    {
        PixeYes,
        PixeON,
        BoxC,
        PixeOFF,
        /// <summary>
        /// Alias of PixeOFF with the same value 3, so comparisons treat both names as equal.
        /// </summary>
        UNPixel = PixeOFF
    }
    public enum Direction
    {
        横向,
        纵向
    }
    public enum ImgStylt
    {
        Default,
        Zoom,
        Tile
    }
}

namespace CoreUI.Cons.baseCon
{
    public enum OpenFileType
    {
        打开文件,
        保存文件,
        打开目录
    }
}
