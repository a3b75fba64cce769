/*
 * Serializable shrink bar settings; TabHeader.GetRect reads width and ShriWidth to set where
 * header cells start and end.
 */
using System;
namespace CoreUI.TableDraw
{
    [Serializable]
    public class ShrinkBar
    {

        public bool isVis;

        public int width;

        public ARGB backColor;

        public ARGB fontColor;



        public ARGB butColor;

        public ARGB butHigh;

        public ARGB ShrinkColor;

        public int ShriWidth;


    }
}
