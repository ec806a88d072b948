/*
 * Flips a two-sided card around its Y axis when the user swipes or presses a button, and keeps the
 * view model's front-visibility flag in step with the face shown. The page binds to a view model
 * it creates itself. On appearing, it snaps the faces so the front lies flat and the back is
 * edge-on. Each flip turns the visible face edge-on, then swings the hidden face in from the side
 * the swipe points to.
 */
using Ixviren.ViewModels;
using System;
using Xamarin.Forms;

namespace Ixviren.Views
{
    public partial class CardPage : ContentPage
    {
        /// <summary>
        /// Also the BindingContext; its IsCardFrontVisible picks which face OnSwiped turns away.
        /// </summary>
        private CardPageModel _viewModel;

        public CardPage()
        {
            InitializeComponent();

            BindingContext = _viewModel = new CardPageModel();
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            _viewModel.OnAppearing();

            // A duration of 0 snaps at once: back at 90 degrees (edge-on), front at 0 (facing the
            // user).
            await cartaoTras.RotateYTo(90, 0, null);
            await cartaoFrente.RotateYTo(0, 0, null);
        }

        private async void OnSwiped(object sender, SwipedEventArgs e)
        {
            switch (e.Direction)
            {
                case SwipeDirection.Right:
                    if (_viewModel.IsCardFrontVisible)
                    {
                        await cartaoFrente.RotateYTo(90, 500, Easing.SinIn);
                        // A right swipe leaves the front at +90, so the back must enter from -90
                        // to keep turning the same way. After OnAppearing the back sits at +90, so
                        // it is snapped to -90, then animated to 0.
                        if (cartaoTras.RotationY > 0)
                        {
                            await cartaoTras.RotateYTo(-90, 0, null);
                            await cartaoTras.RotateYTo(0, 500, Easing.SinOut);
                        }
                        else
                        {
                            await cartaoTras.RotateYTo(0, 500, Easing.SinOut);
                        }
                        // Set only after both awaited animations have finished.
                        _viewModel.IsCardFrontVisible = false;
                    }
                    else
                    {
                        await cartaoTras.RotateYTo(90, 500, Easing.SinIn);
                        if (cartaoFrente.RotationY > 0)
                        {
                            await cartaoFrente.RotateYTo(-90, 0, null);
                            await cartaoFrente.RotateYTo(0, 500, Easing.SinOut);
                        }
                        else
                        {
                            await cartaoFrente.RotateYTo(0, 500, Easing.SinOut);
                        }
                        _viewModel.IsCardFrontVisible = true;
                    }
                    break;

                case SwipeDirection.Left:
                    if (_viewModel.IsCardFrontVisible)
                    {
                        await cartaoFrente.RotateYTo(-90, 500, Easing.SinIn);
                        // Mirror of the right case: the front leaves at -90, so a back resting at
                        // -90 is snapped to +90 before it swings in.
                        if (cartaoTras.RotationY < 0)
                        {
                            await cartaoTras.RotateYTo(90, 0, null);
                            await cartaoTras.RotateYTo(0, 500, Easing.SinOut);
                        }
                        else
                        {
                            await cartaoTras.RotateYTo(0, 500, Easing.SinOut);
                        }
                        _viewModel.IsCardFrontVisible = false;
                    }
                    else
                    {
                        await cartaoTras.RotateYTo(-90, 500, Easing.SinIn);
                        if (cartaoFrente.RotationY < 0)
                        {
                            await cartaoFrente.RotateYTo(90, 0, null);
                            await cartaoFrente.RotateYTo(0, 500, Easing.SinOut);
                        }
                        else
                        {
                            await cartaoFrente.RotateYTo(0, 500, Easing.SinOut);
                        }
                        _viewModel.IsCardFrontVisible = true;
                    }
                    break;

                default:
                    break;
            }
        }

        private void RotateButton_Clicked(object sender, EventArgs e)
        {
            // Reuses the left-swipe flip; OnSwiped reads only Direction from the event args.
            OnSwiped(sender, new SwipedEventArgs(null, SwipeDirection.Left));
        }
    }
}
