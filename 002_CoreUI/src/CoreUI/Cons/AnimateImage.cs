using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Threading;
using System.Windows.Forms;

namespace CoreUI.Cons
{
	/// <summary>
	/// 排列图片显示为动画, 可设置起始播放帧
	/// </summary>
	public class AnimateImage
	{
		// 分隔传进来的图片
		private Image oImageFrom = null;
		/// <summary>
		/// Set only when the image can animate; SplitFrames reads it only under the same condition.
		/// </summary>
		private FrameDimension oFrameDimension;

		public delegate void OnFrameChangedFunction(Image im, int iIndex);
		public event OnFrameChangedFunction OnFrameChanged;

		/** 保存图片帧 */
		private List<Image> oImages_List = new List<Image>();
		private Thread oThreadSpiltFrames;

		// 是否已经读取Frames
		private Boolean bIsFrameLoad = false;

		/** 是否能动画播放 */
		private Boolean bCanAnimate = false;

		/** 总帧数 */
		private int iFrameCount = 1;

		/** 当前帧数 */
		private int iCurrentFrame;

		/** 结束动画,停留在最后一帧 */
		public bool isEnd = false;

		/**	起始帧 */
		private int iStartFrame = 67;

		/// <summary>
		/// 最大播放帧数,播放到此帧后回到起始帧继续循环
		/// </summary>
		private int iPlayMaxFrame = 114;
		/**
		 *	Constructor
		 **/
		public AnimateImage(Image img)
		{
			ThreadStart oThreadStart = null;

			oImageFrom = img;
			lock (oImageFrom)
			{
				try
				{
					// Gets Whether Gif Can animate
					bCanAnimate = ImageAnimator.CanAnimate(oImageFrom);

					// 支持动画播放
					if (bCanAnimate)
					{
						// 读取帧
						oFrameDimension = new FrameDimension(img.FrameDimensionsList[0]);
						iFrameCount = oImageFrom.GetFrameCount(oFrameDimension);
					}

					oThreadStart = new ThreadStart(SplitFrames);
					oThreadSpiltFrames = new Thread(oThreadStart);
					oThreadSpiltFrames.IsBackground = false;
					oThreadSpiltFrames.Start();
				}
				finally { }
			}
		}

		/// <summary>
		/// Returns the whole Image
		/// </summary>
		public Image Image
		{
			get { return oImageFrom; }
		}

		/// <summary>
		/// Returns Whether the Image can Animate
		/// </summary>
		public Boolean CanAnimate
		{
			get { return bCanAnimate; }
		}

		/// <summary>
		/// Total Frame Count
		/// </summary>
		public int FrameCount
		{
			get { return iFrameCount; }
		}

		/// <summary>
		/// Current Frame number base on
		/// starting frame 1
		/// </summary>
		public int CurrentFrame
		{
			get { return iCurrentFrame; }
		}

		/// <summary>
		/// Start Animation
		/// </summary>
		public void Play()
		{
			Image oImage;

			// 等待帧分离完成
			while (!bIsFrameLoad)
			{
				Thread.Sleep(100);
				Application.DoEvents();
			}

			if (bCanAnimate)
			{
				lock ((oImage = oImageFrom))
				{
					ImageAnimator.Animate(oImageFrom, new EventHandler(oImageFrom_FrameChanged));
				}
			}
		}

		/// <summary>
		/// Stops Animation
		/// </summary>
		public void Stop()
		{
			Image oImage;

			if (bCanAnimate)
			{
				lock ((oImage = oImageFrom))
				{
					ImageAnimator.StopAnimate(oImageFrom, new EventHandler(oImageFrom_FrameChanged));
				}
			}
		}

		/// <summary>
		/// Reset Gif Image to Play From Beginning
		/// </summary>
		public void Reset()
		{
			if (bCanAnimate)
			{
				// Stop before Reseting
				ImageAnimator.StopAnimate(oImageFrom, new EventHandler(oImageFrom_FrameChanged));
				// Only the index is cleared; isEnd is kept, and SkyGif.play clears it before
				// replaying.
				iCurrentFrame = 0;
			}
		}

		/// <summary>
		/// 开始结束动画
		/// </summary>
		public void PlayEndMove()
		{
			isEnd = true;
		}

		/// <summary>
		/// 图片贞发生变化
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void oImageFrom_FrameChanged(object sender, EventArgs e)
		{
			// 已播放完所有帧
			if (iCurrentFrame >= oImages_List.Count)
			{
				iCurrentFrame = 0;

				// 结束动画时停留在最后一帧
				if (isEnd)
				{
					// With isEnd set, the index sticks at Count - 1, so every later tick repeats
					// the last frame.
					iCurrentFrame = oImages_List.Count - 1;
				}
			}

			// 超过最大播放帧数,回到起始帧
			if (!isEnd && iCurrentFrame >= iPlayMaxFrame)
			{
				iCurrentFrame = iStartFrame;
			}

			if (OnFrameChanged != null && bIsFrameLoad)
			{
				// Assumes the list holds more than iStartFrame frames; a shorter list would give
				// an out-of-range index here.
				OnFrameChanged(oImages_List[iCurrentFrame], iCurrentFrame);
			}

			iCurrentFrame++;
		}

		/// <summary>
		/// 分离图片帧
		/// </summary>
		private void SplitFrames()
		{
			// 分离所有帧
			if (bCanAnimate)
			{
				for (int i = 0; i < FrameCount; i++)
				{
					// spilt the image
					oImageFrom.SelectActiveFrame(oFrameDimension, i);
					// Each copy captures the frame just selected, so the list index matches the
					// frame index (Mono's Clone keeps every frame and shows the first).
					oImages_List.Add(new Bitmap(oImageFrom));
				}
			}

			// Play spins until this is set, and frame events are only forwarded after it; on a
			// still image the list stays empty.
			bIsFrameLoad = true;
		}
	}
}
