/*
 * Builds the purchase form in code: a scrolling stack of entries, each two-way bound to a property
 * of the page model's Card, placed between back and submit buttons bound to model commands.
 * Entries passed through AddValidation get a behavior that reports, through a converter sharing
 * one list, whether all registered behaviors are valid into IsFormValid.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Ixviren.ViewModels;
using Xamarin.CommunityToolkit.Behaviors;
using Xamarin.Forms;

namespace Ixviren.Views
{
    public partial class BuyDataPage : ContentPage
    {
        /// <summary>
        /// Every converter holds this same list, so behaviors added later still count in earlier
        /// converters' checks.
        /// </summary>
        readonly List<ValidationBehavior> validations = new List<ValidationBehavior>();

        void InitializeComponent()
        {
            var backButton = new Button { Text = "Voltar" };
            backButton.SetBinding(Button.CommandProperty, nameof(BuyDataPageModel.BackCommand));

            var submitButton = new Button { Text = "Submeter" };
            submitButton.SetBinding(Button.CommandProperty, nameof(BuyDataPageModel.SubmitCommand));

            Content = new ScrollView
            {
                Content = new StackLayout
                {
                    Padding = 20,
                    Children =
                    {
                        backButton,
                        AddValidation(CreateEntry("_purchased_nome", Keyboard.Text), new TextValidationBehavior { MinimumLength = 1 }),
                        CreateEntry("_purchased_mascul", Keyboard.Text),
                        AddValidation(CreateEntry("_purchased_cartaocidadao", Keyboard.Text), new TextValidationBehavior { MinimumLength = 1 }),
                        AddValidation(CreateEntry("_purchased_nif", Keyboard.Numeric), new TextValidationBehavior { MinimumLength = 1 }),
                        CreateEntry("_purchased_datanascimento", Keyboard.Text),
                        CreateEntry("_purchased_naturalidade", Keyboard.Text),
                        CreateEntry("_purchased_naturalidadecp", Keyboard.Text),
                        CreateEntry("_purchased_residencia", Keyboard.Text),
                        CreateEntry("_purchased_residenciacp", Keyboard.Text),
                        CreateEntry("_purchased_ilha", Keyboard.Text),
                        CreateEntry("_purchased_concelho", Keyboard.Text),
                        AddValidation(CreateEntry("_purchased_email", Keyboard.Email), new EmailValidationBehavior()),
                        AddValidation(CreateEntry("_purchased_telemovel", Keyboard.Telephone), new TextValidationBehavior { MinimumLength = 1 }),
                        submitButton
                    }
                }
            };
        }

        static Entry CreateEntry(string cardProperty, Keyboard keyboard)
        {
            var entry = new Entry { Keyboard = keyboard };
            // Builds a path such as "Card._purchased_nome", so the binding context needs a Card
            // holding these properties.
            entry.SetBinding(Entry.TextProperty, nameof(BuyDataPageModel.Card) + "." + cardProperty, BindingMode.TwoWay);
            return entry;
        }

        Entry AddValidation(Entry entry, ValidationBehavior behavior)
        {
            // OneWayToSource: each change of a behavior's IsValid writes into IsFormValid whether
            // every behavior of the form is valid, never reading it back.
            validations.Add(behavior);
            behavior.SetBinding(ValidationBehavior.IsValidProperty, nameof(BuyDataPageModel.IsFormValid), BindingMode.OneWayToSource, new AllValidConverter(validations));
            entry.Behaviors.Add(behavior);
            return entry;
        }

        class AllValidConverter : IValueConverter
        {
            readonly List<ValidationBehavior> validations;

            public AllValidConverter(List<ValidationBehavior> validations) => this.validations = validations;

            public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => value;

            /// <summary>
            /// Ignores the incoming value and rechecks every registered behavior; TrueForAll
            /// returns true on an empty list.
            /// </summary>
            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => validations.TrueForAll(v => v.IsValid);
        }
    }
}
