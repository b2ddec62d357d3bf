/*
 * Runs window animations for a WPF host: fading elements in and out with storyboards looked up as
 * resources, and resizing the main window's height with storyboards built in code. AdjustHeight
 * maps the requested animation type to a target height and builds a Height animation that starts
 * at the window's current height. It hands that animation to the host's AddAnimation only when the
 * element to run on is a Window whose height differs from the target. In the full-size case it
 * then also animates the window's Top, but only on the first such call for this instance, as
 * tracked by a shared flag.
 */
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces.UI;
using System.Linq;
using System.Windows;
using System.Windows.Media.Animation;

namespace Garvovex.Burn.UI.Common.Logic
{
    public class AnimationHandler: IAnimationHandler
    {
        /// <summary>
        /// Set to false by the first full-size resize, so the Top animation runs at most once per
        /// handler instance.
        /// </summary>
        private bool _first = true;
        /// <summary>
        /// Length of every code-built animation, in milliseconds.
        /// </summary>
        private const int DURATION_ON_ANIMATIONS = 300;
        private const int FULL_SIZE = 570;
        private const int PROGRESS_SIZE = 570;
        private const int INIT_SIZE = 570;

        public void OpacityOutAnimation(FrameworkElement mainElement, FrameworkElement elementToRunOn)
        {
            if (elementToRunOn != null)
            {
                // FindResource searches the main element's resource scope and throws when the key
                // is missing; the cast yields null if the resource is not a Storyboard, and that
                // case is skipped without effect.
                var storyboard = mainElement.FindResource("OpacityOutAnimation") as Storyboard;

                if (storyboard != null)
                {
                    storyboard.Begin(elementToRunOn);
                }
            }
        }

        public void AdjustHeight(FrameworkElement mainElement, FrameworkElement elementToRunOn, WindowAnimationTypeEnum animationType)
        {
            Storyboard myStoryboard = null;
            var fullSize = false;
            // Only a MainWindow can take the animation, since AddAnimation is called on it; for
            // any other element the call ends with no effect.
            var host = mainElement as MainWindow;
            if (host == null) return;

            int newHeight = 0;
            switch (animationType)
            {
                case WindowAnimationTypeEnum.FullSize:
                    fullSize = true;
                    newHeight = FULL_SIZE;
                    break;
                case WindowAnimationTypeEnum.Progress:
                    newHeight = PROGRESS_SIZE;
                    break;
                case WindowAnimationTypeEnum.Init:
                    newHeight = INIT_SIZE;
                    break;
                // newHeight stays 0 here, so no storyboard is built and the method returns without
                // animating.
                case WindowAnimationTypeEnum.None:
                    // Do nothing
                    break;
                // Any other enum value is treated like Init.
                default:
                    newHeight = INIT_SIZE;
                    break;
            }
            
            if (newHeight != 0) {
                myStoryboard = CreateStoryBoard(host.Height, newHeight, DURATION_ON_ANIMATIONS);
            }
            // Returns early when no storyboard was built or when the height change would leave the
            // window as it is.
            if (myStoryboard == null || !ShouldRunHeightAnimation(elementToRunOn, myStoryboard))
            {
                return;
            }

            host.AddAnimation(myStoryboard, elementToRunOn);
            if (fullSize)
            {
                // Runs after the height animation has been added, and only for FullSize.
                RunTopAnimationIfNeeded(host, elementToRunOn, newHeight);
            }
        }

        /// <summary>
        /// Builds a storyboard holding one DoubleAnimation that runs from the given value to the
        /// target over the given milliseconds, aimed at the named property (Height unless told
        /// otherwise); the target object is supplied later, when the storyboard is begun.
        /// </summary>
        private Storyboard CreateStoryBoard(double from, int to, int duration, string targetProperty="Height")
        {
            var myStoryboard = new Storyboard();
            var durationStoryboard = new Duration(System.TimeSpan.FromMilliseconds(duration));

            var timeLine = new DoubleAnimation
            {
                From = from,
                To = to,
                Duration = durationStoryboard
            };

            Storyboard.SetTargetProperty(
                timeLine,
                new PropertyPath(targetProperty));
            myStoryboard.Children.Add(timeLine);

            return myStoryboard;
        }

        private void RunTopAnimationIfNeeded(MainWindow mainWindow, FrameworkElement elementToRunOn, int newSize)
        {

            if (_first)
            {
                _first = false;

                // The 0 start value is replaced on the next lines; only the Top property path and
                // the duration are kept from this storyboard.
                var myStoryboard = CreateStoryBoard(0, FULL_SIZE, DURATION_ON_ANIMATIONS, "Top");
                var timeLine = GetDoubleAnimationFromBoard(myStoryboard);
                timeLine.From = mainWindow.Top;
                // Shifts the window up by half of its growth beyond FULL_SIZE to keep it centred;
                // with newSize 570 and Top 120 the shift is 0, so newTop is 120.
                var newTop = mainWindow.Top - ((newSize - FULL_SIZE)/2);
                // A result at or below 0 is clamped to 0, unless the window already sat above the
                // screen edge, in which case the negative value is kept.
                timeLine.To = (newTop > 0 || mainWindow.Top < 0) ? newTop : 0;
                var secondBoard = new Storyboard();
                secondBoard.Children.Add(timeLine);
                mainWindow.AddAnimation(secondBoard, elementToRunOn);
            }
        }

        /// <summary>
        /// The element is cast to Window, and a non-window makes this return false, as does the -1
        /// sentinel for a storyboard without a DoubleAnimation. Otherwise it returns true only when
        /// the window's current height differs from the animation's To value; for example, height
        /// 570 with a target of 570 gives false.
        /// </summary>
        private bool ShouldRunHeightAnimation(FrameworkElement mainElement, Storyboard board)
        {
            var window = mainElement as Window;
            var value = GetToValueOnDoubleAnimation(board);
            if (System.Math.Abs(value - -1) < double.Epsilon)
            {
                return false;
            }
            return window != null && System.Math.Abs(window.Height - value) > double.Epsilon;
        }

        private DoubleAnimation GetDoubleAnimationFromBoard(Storyboard board)
        {
            var boardObj = board.Children.FirstOrDefault();
            if (boardObj != null)
            {
                return boardObj as DoubleAnimation;
            }
            return null;
        }

        /// <summary>
        /// Reads the To value of the storyboard's first child, returning -1 when there are no
        /// children or when the first child is not a DoubleAnimation.
        /// </summary>
        private double GetToValueOnDoubleAnimation(Storyboard board)
        {
            var boardObj = board.Children.FirstOrDefault();
            if (boardObj != null)
            {
                var doubleAnimation = boardObj as DoubleAnimation;
                if (doubleAnimation != null)
                {
                    return System.Convert.ToDouble(doubleAnimation.To);
                }
            }
            return -1;
        }

        public void OpacityInAnimation(FrameworkElement mainElement, FrameworkElement elementToRunOn)
        {
            // Looks up the fade-in storyboard the same way as the fade-out and begins it on the
            // given element.
            var storyboard = mainElement.FindResource("OpacityInAnimation") as Storyboard;

            if (storyboard != null)
            {
                storyboard.Begin(elementToRunOn);
            }
        }
    }
}
