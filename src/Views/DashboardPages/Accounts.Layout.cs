/*
 * Builds the account dashboard in code: a red header, a grey backdrop and a white scrolling frame
 * of sections, each made of a title tab over a card that holds taps wired to the _OnTapped
 * handlers. The two header variants and MiscCard start hidden, and the profile and version labels
 * start without text.
 */
using System;
using ImageCircle.Forms.Plugin.Abstractions;
using Xamarin.Forms;

namespace PelneFen.Views.DashboardPages
{
    public partial class Accounts : ContentView
    {
        private Frame MainFrame;
        private ScrollView MainScroll;
        private Frame AccFrame1;
        private Frame AccFrame2;
        private Frame ChatCard1;
        private Frame ChatCard2;
        private Frame PaymentCard1;
        private Frame PaymentCard2;
        private Frame SettingsCard1;
        private Frame SettingsCard2;
        private StackLayout MiscCard;
        private Frame MiscCard1;
        private Frame MiscCard2;
        private Frame ExtrasFrameiOS;
        private Frame extrasFrameAndroid;
        private Label NameLabel;
        private Label EmailLabel;
        private Label PhoneLabel;
        private Label DobLabel;
        private Label OccupationLabel;
        private CircleImage profileImg;
        private Label VersionLabel;
        private Label TermsLink;
        private StackLayout ChangePassword;
        private Label ChangePasswordLabel;
        private StackLayout ForgotPassword;
        private Label ForgotPasswordLabel;

        /// <summary>
        /// Resources must be filled before any Resources[...] lookup below. Place sets all layout
        /// flags, so each Rectangle is proportional; (0.5, 1, 0.9, 0.8) centres a frame 90% wide
        /// and 80% tall against the bottom.
        /// </summary>
        private void InitializeComponent()
        {
            var brandRed = Color.FromRgb(237, 43, 39);
            var cardGray = Color.FromRgb(241, 244, 245);
            var smallSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));

            TapGestureRecognizer Tap(EventHandler handler)
            {
                var tap = new TapGestureRecognizer();
                tap.Tapped += handler;
                return tap;
            }

            T Place<T>(T view, Rectangle bounds) where T : View
            {
                AbsoluteLayout.SetLayoutBounds(view, bounds);
                AbsoluteLayout.SetLayoutFlags(view, AbsoluteLayoutFlags.All);
                return view;
            }

            T InColumn<T>(T view, int column) where T : View
            {
                Grid.SetColumn(view, column);
                return view;
            }

            T InRow<T>(T view, int row) where T : View
            {
                Grid.SetRow(view, row);
                return view;
            }

            Resources = new ResourceDictionary
            {
                {
                    "BvStyle", new Style(typeof(BoxView))
                    {
                        Setters =
                        {
                            new Setter { Property = VisualElement.BackgroundColorProperty, Value = Color.LightGray },
                            new Setter { Property = VisualElement.HeightRequestProperty, Value = 1d },
                            new Setter { Property = View.MarginProperty, Value = new Thickness(0, 0, 0, 10) }
                        }
                    }
                },
                {
                    "ExtrasCardStyle", new Style(typeof(Frame))
                    {
                        Setters =
                        {
                            new Setter { Property = Frame.HasShadowProperty, Value = false },
                            new Setter { Property = Frame.CornerRadiusProperty, Value = 5f },
                            new Setter { Property = VisualElement.BackgroundColorProperty, Value = Color.White },
                            new Setter { Property = Xamarin.Forms.Layout.PaddingProperty, Value = new Thickness(10, 10, 10, 10) }
                        }
                    }
                },
                {
                    "ForwardArrowStyle", new Style(typeof(Image))
                    {
                        Setters =
                        {
                            new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.CenterAndExpand },
                            new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.EndAndExpand },
                            new Setter { Property = Image.SourceProperty, Value = ImageSource.FromFile("forward.png") },
                            new Setter { Property = VisualElement.WidthRequestProperty, Value = 15d },
                            new Setter { Property = VisualElement.HeightRequestProperty, Value = 15d }
                        }
                    }
                }
            };
            this.Padding = new Thickness(0, 0, 0, 0);

            Frame OfficeFrame = InColumn(new Frame
            {
                Style = (Style)Resources["ExtrasCardStyle"],
                Content = new Grid
                {
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) },
                        new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) }
                    },
                    Children =
                    {
                        InColumn(new StackLayout
                        {
                            GestureRecognizers = { Tap(RoadSideAssistance_OnTapped) },
                            Children =
                            {
                                new Label
                                {
                                    FontSize = smallSize,
                                    TextColor = brandRed,
                                    VerticalOptions = LayoutOptions.CenterAndExpand,
                                    Text = "Our Branches",
                                    FontAttributes = Xamarin.Forms.FontAttributes.Bold
                                }
                            }
                        }, 0),
                        InColumn(new Image
                        {
                            Source = "office.png",
                            Margin = new Thickness(0, 0, 5, 0),
                            GestureRecognizers = { Tap(RoadSideAssistance_OnTapped) }
                        }, 1)
                    }
                }
            }, 0);

            Frame EmergencyFrame = InColumn(new Frame
            {
                Style = (Style)Resources["ExtrasCardStyle"],
                Content = new Grid
                {
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                        new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) }
                    },
                    Children =
                    {
                        InColumn(new StackLayout
                        {
                            GestureRecognizers = { Tap(EmergencyServices_OnTapped) },
                            Children =
                            {
                                new Label
                                {
                                    FontSize = smallSize,
                                    TextColor = brandRed,
                                    Text = "Emergency Services",
                                    FontAttributes = Xamarin.Forms.FontAttributes.Bold,
                                    VerticalOptions = LayoutOptions.CenterAndExpand,
                                    HorizontalOptions = LayoutOptions.EndAndExpand
                                }
                            }
                        }, 1),
                        InColumn(new Image
                        {
                            Source = "ambulance.png",
                            Margin = new Thickness(5, 0, 0, 0),
                            GestureRecognizers = { Tap(EmergencyServices_OnTapped) }
                        }, 0)
                    }
                }
            }, 1);

            ExtrasFrameiOS = Place(new Frame
            {
                BackgroundColor = brandRed,
                HasShadow = false,
                Padding = new Thickness(0, 0, 0, 0),
                IsVisible = false,
                Content = new AbsoluteLayout
                {
                    Children =
                    {
                        Place(new Grid
                        {
                            ColumnDefinitions =
                            {
                                new ColumnDefinition { Width = GridLength.Star },
                                new ColumnDefinition { Width = GridLength.Star }
                            },
                            Children = { OfficeFrame, EmergencyFrame }
                        }, new Rectangle(0, 0, 1, 1)),
                        Place(new Image { Source = "red_circle.png" }, new Rectangle(0.5, 0.5, 0.5, 0.5))
                    }
                }
            }, new Rectangle(0.5, 0.1, 0.9, 0.3));

            Frame OfficeFrame1 = InColumn(new Frame
            {
                Style = (Style)Resources["ExtrasCardStyle"],
                Content = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Padding = new Thickness(0, 0, 10, 0),
                    GestureRecognizers = { Tap(RoadSideAssistance_OnTapped) },
                    Children =
                    {
                        new StackLayout
                        {
                            VerticalOptions = LayoutOptions.Center,
                            Children =
                            {
                                new Label
                                {
                                    FontSize = 12,
                                    TextColor = brandRed,
                                    VerticalOptions = LayoutOptions.StartAndExpand,
                                    HorizontalOptions = LayoutOptions.StartAndExpand,
                                    Text = "Our",
                                    FontAttributes = Xamarin.Forms.FontAttributes.Bold
                                },
                                new Label
                                {
                                    FontSize = 12,
                                    TextColor = brandRed,
                                    VerticalOptions = LayoutOptions.StartAndExpand,
                                    Margin = new Thickness(0, -5, 0, 0),
                                    HorizontalOptions = LayoutOptions.StartAndExpand,
                                    Text = "Branches",
                                    FontAttributes = Xamarin.Forms.FontAttributes.Bold
                                }
                            }
                        },
                        new Image
                        {
                            Source = "office.png",
                            HorizontalOptions = LayoutOptions.EndAndExpand,
                            WidthRequest = 35,
                            HeightRequest = 35,
                            VerticalOptions = LayoutOptions.EndAndExpand,
                            GestureRecognizers = { Tap(RoadSideAssistance_OnTapped) }
                        }
                    }
                }
            }, 0);

            Frame EmergencyFrame1 = InColumn(new Frame
            {
                Style = (Style)Resources["ExtrasCardStyle"],
                Content = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    GestureRecognizers = { Tap(EmergencyServices_OnTapped) },
                    Children =
                    {
                        new Image
                        {
                            Source = "ambulance.png",
                            HorizontalOptions = LayoutOptions.StartAndExpand,
                            WidthRequest = 70,
                            HeightRequest = 50,
                            VerticalOptions = LayoutOptions.EndAndExpand,
                            GestureRecognizers = { Tap(EmergencyServices_OnTapped) }
                        },
                        new StackLayout
                        {
                            VerticalOptions = LayoutOptions.Center,
                            Children =
                            {
                                new Label
                                {
                                    FontSize = 12,
                                    TextColor = brandRed,
                                    VerticalOptions = LayoutOptions.StartAndExpand,
                                    HorizontalOptions = LayoutOptions.EndAndExpand,
                                    LineBreakMode = LineBreakMode.WordWrap,
                                    Text = "Emergency",
                                    FontAttributes = Xamarin.Forms.FontAttributes.Bold
                                },
                                new Label
                                {
                                    FontSize = 12,
                                    TextColor = brandRed,
                                    VerticalOptions = LayoutOptions.StartAndExpand,
                                    HorizontalOptions = LayoutOptions.EndAndExpand,
                                    LineBreakMode = LineBreakMode.WordWrap,
                                    Margin = new Thickness(0, -5, 0, 0),
                                    Text = "Services",
                                    FontAttributes = Xamarin.Forms.FontAttributes.Bold
                                }
                            }
                        }
                    }
                }
            }, 1);

            extrasFrameAndroid = Place(new Frame
            {
                BackgroundColor = brandRed,
                HasShadow = true,
                Padding = new Thickness(0, 0, 0, 0),
                IsVisible = false,
                Content = new AbsoluteLayout
                {
                    Children =
                    {
                        Place(new Grid
                        {
                            ColumnDefinitions =
                            {
                                new ColumnDefinition { Width = GridLength.Star },
                                new ColumnDefinition { Width = GridLength.Star }
                            },
                            Children = { OfficeFrame1, EmergencyFrame1 }
                        }, new Rectangle(0, 0, 1, 1)),
                        Place(new Image { Source = "red_circle.png" }, new Rectangle(0.5, 0.5, 0.5, 0.5))
                    }
                }
            }, new Rectangle(0.5, 0.02, 0.9, 0.25));

            AbsoluteLayout AbsLayout = Place(new AbsoluteLayout
            {
                BackgroundColor = brandRed,
                Children = { ExtrasFrameiOS, extrasFrameAndroid }
            }, new Rectangle(0, 0, 1, 0.35));

            StackLayout Backdrop = Place(new StackLayout
            {
                BackgroundColor = Color.FromRgb(213, 209, 215)
            }, new Rectangle(0, 1, 1, 0.65));

            AccFrame1 = Place(new Frame
            {
                CornerRadius = 5,
                HasShadow = true,
                BackgroundColor = cardGray,
                Padding = new Thickness(0, 0, 0, 0),
                Content = new Label
                {
                    Text = "Profile",
                    FontAttributes = Xamarin.Forms.FontAttributes.Bold,
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    Margin = new Thickness(0, 3, 0, 0),
                    FontSize = smallSize,
                    VerticalOptions = LayoutOptions.StartAndExpand
                }
            }, new Rectangle(0, 0, 0.35, 0.14));

            profileImg = new CircleImage
            {
                Source = "user_2.png",
                Aspect = Aspect.AspectFill,
                HeightRequest = 60,
                WidthRequest = 60
            };
            NameLabel = new Label { FontAttributes = Xamarin.Forms.FontAttributes.Bold };
            EmailLabel = new Label { FontSize = 12 };
            PhoneLabel = new Label { FontSize = 12 };
            DobLabel = new Label { FontSize = smallSize };
            OccupationLabel = new Label { FontSize = smallSize };

            AccFrame2 = Place(new Frame
            {
                BackgroundColor = cardGray,
                CornerRadius = 5,
                HasShadow = true,
                Padding = new Thickness(15, 15, 15, 15),
                Content = new Grid
                {
                    RowDefinitions =
                    {
                        new RowDefinition { Height = GridLength.Star },
                        new RowDefinition { Height = GridLength.Auto },
                        new RowDefinition { Height = GridLength.Star }
                    },
                    Children =
                    {
                        InRow(new StackLayout
                        {
                            Orientation = StackOrientation.Horizontal,
                            Children =
                            {
                                new StackLayout
                                {
                                    Orientation = StackOrientation.Horizontal,
                                    GestureRecognizers = { Tap(EditProfile_OnTapped) },
                                    Children = { profileImg }
                                },
                                new StackLayout
                                {
                                    Margin = new Thickness(10, 0, 0, 0),
                                    GestureRecognizers = { Tap(EditProfile_OnTapped) },
                                    Children = { NameLabel, EmailLabel, PhoneLabel }
                                },
                                new Image
                                {
                                    Source = "editor.png",
                                    VerticalOptions = LayoutOptions.StartAndExpand,
                                    HorizontalOptions = LayoutOptions.EndAndExpand,
                                    WidthRequest = 30,
                                    HeightRequest = 30,
                                    GestureRecognizers = { Tap(EditProfile_OnTapped) }
                                }
                            }
                        }, 0),
                        InRow(new BoxView
                        {
                            Style = (Style)Resources["BvStyle"]
                        }, 1),
                        InRow(new Grid
                        {
                            Padding = new Thickness(0, 0, 0, 0),
                            VerticalOptions = LayoutOptions.EndAndExpand,
                            RowDefinitions =
                            {
                                new RowDefinition { Height = GridLength.Star },
                                new RowDefinition { Height = new GridLength(3, GridUnitType.Star) }
                            },
                            ColumnDefinitions =
                            {
                                new ColumnDefinition { Width = GridLength.Star },
                                new ColumnDefinition { Width = GridLength.Star }
                            },
                            Children =
                            {
                                InColumn(InRow(new Label
                                {
                                    FontAttributes = Xamarin.Forms.FontAttributes.Bold,
                                    FontSize = smallSize,
                                    Text = "Date of Birth"
                                }, 0), 0),
                                InColumn(InRow(DobLabel, 0), 1),
                                InColumn(InRow(new Label
                                {
                                    FontAttributes = Xamarin.Forms.FontAttributes.Bold,
                                    Text = "Address",
                                    FontSize = smallSize
                                }, 1), 0),
                                InColumn(InRow(new StackLayout
                                {
                                    Children = { OccupationLabel }
                                }, 1), 1)
                            }
                        }, 2)
                    }
                }
            }, new Rectangle(0, 1, 1, 0.9));

            StackLayout ProfileSection = new StackLayout
            {
                Margin = new Thickness(0, 20, 0, 0),
                Children =
                {
                    new AbsoluteLayout { Children = { AccFrame1, AccFrame2 } }
                }
            };

            PaymentCard1 = Place(new Frame
            {
                CornerRadius = 5,
                HasShadow = true,
                BackgroundColor = cardGray,
                Padding = new Thickness(0, 0, 0, 0),
                Content = new Label
                {
                    Text = "Payment",
                    FontAttributes = Xamarin.Forms.FontAttributes.Bold,
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    Margin = new Thickness(0, 2, 0, 0),
                    FontSize = smallSize,
                    VerticalOptions = LayoutOptions.StartAndExpand
                }
            }, new Rectangle(0, 0, 0.35, 0.25));

            PaymentCard2 = Place(new Frame
            {
                CornerRadius = 5,
                HasShadow = true,
                BackgroundColor = cardGray,
                Padding = new Thickness(15, 15, 15, 15),
                Content = new StackLayout
                {
                    Children =
                    {
                        new StackLayout
                        {
                            Orientation = StackOrientation.Horizontal,
                            Children =
                            {
                                new Image
                                {
                                    Source = "cards.png",
                                    Aspect = Aspect.AspectFill,
                                    HeightRequest = 50,
                                    WidthRequest = 50,
                                    VerticalOptions = LayoutOptions.StartAndExpand
                                },
                                new StackLayout
                                {
                                    Children =
                                    {
                                        new Label
                                        {
                                            FontAttributes = Xamarin.Forms.FontAttributes.Bold,
                                            Text = "Payment History"
                                        },
                                        new Label
                                        {
                                            Text = "View all payments made",
                                            Margin = new Thickness(0, -5, 0, 0),
                                            FontSize = smallSize
                                        }
                                    }
                                },
                                new Image { Style = (Style)Resources["ForwardArrowStyle"] }
                            }
                        }
                    }
                }
            }, new Rectangle(0, 1, 1, 0.79));

            StackLayout PaymentSection = new StackLayout
            {
                Margin = new Thickness(0, 20, 0, 0),
                GestureRecognizers = { Tap(PaymentHistory_OnTapped) },
                Children =
                {
                    new AbsoluteLayout { Children = { PaymentCard1, PaymentCard2 } }
                }
            };

            ChatCard1 = Place(new Frame
            {
                CornerRadius = 5,
                HasShadow = true,
                BackgroundColor = cardGray,
                Padding = new Thickness(0, 0, 0, 0),
                Content = new Label
                {
                    Text = "Get in touch",
                    FontAttributes = Xamarin.Forms.FontAttributes.Bold,
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    Margin = new Thickness(0, 1, 0, 0),
                    FontSize = smallSize,
                    VerticalOptions = LayoutOptions.StartAndExpand
                }
            }, new Rectangle(0, 0, 0.5, 0.25));

            ChatCard2 = Place(new Frame
            {
                CornerRadius = 5,
                HasShadow = true,
                BackgroundColor = cardGray,
                Padding = new Thickness(15, 15, 15, 15),
                Content = new StackLayout
                {
                    Children =
                    {
                        new StackLayout
                        {
                            Orientation = StackOrientation.Horizontal,
                            Margin = new Thickness(0, 0, 0, 10),
                            GestureRecognizers = { Tap(TalkToUs_OnTapped) },
                            Children =
                            {
                                new Image
                                {
                                    Source = "talk.png",
                                    Aspect = Aspect.AspectFill,
                                    HeightRequest = 40,
                                    WidthRequest = 40,
                                    VerticalOptions = LayoutOptions.StartAndExpand
                                },
                                new Label
                                {
                                    FontAttributes = Xamarin.Forms.FontAttributes.Bold,
                                    Text = "Chat with us... now!",
                                    VerticalOptions = LayoutOptions.CenterAndExpand
                                },
                                new Image { Style = (Style)Resources["ForwardArrowStyle"] }
                            }
                        },
                        new StackLayout
                        {
                            Children = { new BoxView { Style = (Style)Resources["BvStyle"] } }
                        },
                        new StackLayout
                        {
                            Orientation = StackOrientation.Horizontal,
                            GestureRecognizers = { Tap(Rate_OnTapped) },
                            Children =
                            {
                                new Image
                                {
                                    Source = "like.png",
                                    Aspect = Aspect.AspectFill,
                                    HeightRequest = 40,
                                    WidthRequest = 40,
                                    VerticalOptions = LayoutOptions.StartAndExpand
                                },
                                new Label
                                {
                                    FontAttributes = Xamarin.Forms.FontAttributes.Bold,
                                    Text = "Rate Our App",
                                    VerticalOptions = LayoutOptions.CenterAndExpand
                                },
                                new Image { Style = (Style)Resources["ForwardArrowStyle"] }
                            }
                        }
                    }
                }
            }, new Rectangle(0, 1, 1, 0.9));

            StackLayout ChatSection = new StackLayout
            {
                Margin = new Thickness(0, 20, 0, 0),
                Children =
                {
                    new AbsoluteLayout { Children = { ChatCard1, ChatCard2 } }
                }
            };

            SettingsCard1 = Place(new Frame
            {
                CornerRadius = 5,
                HasShadow = true,
                BackgroundColor = cardGray,
                Padding = new Thickness(0, 0, 0, 0),
                Content = new Label
                {
                    Text = "Settings",
                    FontAttributes = Xamarin.Forms.FontAttributes.Bold,
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    Margin = new Thickness(0, 2, 0, 0),
                    FontSize = smallSize,
                    VerticalOptions = LayoutOptions.StartAndExpand
                }
            }, new Rectangle(0, 0, 0.35, 0.25));

            ChangePasswordLabel = new Label
            {
                FontAttributes = Xamarin.Forms.FontAttributes.Bold,
                Text = "Change Password"
            };
            ChangePassword = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Margin = new Thickness(0, 0, 0, 10),
                GestureRecognizers = { Tap(ChangePassword_OnTapped) },
                Children =
                {
                    new Image
                    {
                        Source = "changePass.png",
                        Aspect = Aspect.AspectFill,
                        HeightRequest = 40,
                        WidthRequest = 40,
                        VerticalOptions = LayoutOptions.StartAndExpand
                    },
                    new StackLayout
                    {
                        VerticalOptions = LayoutOptions.CenterAndExpand,
                        Children = { ChangePasswordLabel }
                    },
                    new Image { Style = (Style)Resources["ForwardArrowStyle"] }
                }
            };

            ForgotPasswordLabel = new Label
            {
                FontAttributes = Xamarin.Forms.FontAttributes.Bold,
                Text = "Forgot Password?"
            };
            ForgotPassword = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                GestureRecognizers = { Tap(ForgotPassword_OnTapped) },
                Children =
                {
                    new Image
                    {
                        Source = "padlock.png",
                        Aspect = Aspect.AspectFill,
                        HeightRequest = 40,
                        WidthRequest = 40,
                        VerticalOptions = LayoutOptions.StartAndExpand
                    },
                    new StackLayout
                    {
                        Children =
                        {
                            ForgotPasswordLabel,
                            new Label
                            {
                                Text = "Reset now",
                                FontSize = smallSize,
                                Margin = new Thickness(0, -5, 0, 0)
                            }
                        }
                    },
                    new Image { Style = (Style)Resources["ForwardArrowStyle"] }
                }
            };

            SettingsCard2 = Place(new Frame
            {
                CornerRadius = 5,
                HasShadow = true,
                BackgroundColor = cardGray,
                Padding = new Thickness(15, 10, 15, 15),
                Content = new StackLayout
                {
                    Children =
                    {
                        ChangePassword,
                        new StackLayout
                        {
                            Children = { new BoxView { Style = (Style)Resources["BvStyle"] } }
                        },
                        ForgotPassword
                    }
                }
            }, new Rectangle(0, 1, 1, 0.88));

            StackLayout SettingsSection = new StackLayout
            {
                Margin = new Thickness(0, 20, 0, 0),
                Children =
                {
                    new AbsoluteLayout { Children = { SettingsCard1, SettingsCard2 } }
                }
            };

            MiscCard1 = Place(new Frame
            {
                CornerRadius = 5,
                HasShadow = true,
                BackgroundColor = cardGray,
                Padding = new Thickness(0, 0, 0, 0),
                Content = new Label
                {
                    Text = "Misc",
                    FontAttributes = Xamarin.Forms.FontAttributes.Bold,
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    Margin = new Thickness(0, 5, 0, 0),
                    FontSize = smallSize
                }
            }, new Rectangle(0, 0, 0.5, 0.15));

            MiscCard2 = Place(new Frame
            {
                CornerRadius = 5,
                HasShadow = true,
                BackgroundColor = cardGray,
                Padding = new Thickness(15, 15, 15, 15),
                Content = new StackLayout
                {
                    Children =
                    {
                        new StackLayout
                        {
                            Orientation = StackOrientation.Horizontal,
                            Margin = new Thickness(0, 0, 0, 10),
                            GestureRecognizers = { Tap(Feedback_OnTapped) },
                            Children =
                            {
                                new Image
                                {
                                    Source = "feedback.png",
                                    Aspect = Aspect.AspectFill,
                                    HeightRequest = 35,
                                    WidthRequest = 35,
                                    VerticalOptions = LayoutOptions.StartAndExpand
                                },
                                new Label
                                {
                                    FontAttributes = Xamarin.Forms.FontAttributes.Bold,
                                    Text = "Feedback",
                                    VerticalOptions = LayoutOptions.CenterAndExpand,
                                    Margin = new Thickness(5, 0, 0, 0)
                                },
                                new Image { Style = (Style)Resources["ForwardArrowStyle"] }
                            }
                        },
                        new StackLayout
                        {
                            Children = { new BoxView { Style = (Style)Resources["BvStyle"] } }
                        },
                        new StackLayout
                        {
                            Orientation = StackOrientation.Horizontal,
                            GestureRecognizers = { Tap(FAQs_OnTapped) },
                            Children =
                            {
                                new Image
                                {
                                    Source = "faqs.png",
                                    Aspect = Aspect.AspectFill,
                                    HeightRequest = 35,
                                    WidthRequest = 35,
                                    VerticalOptions = LayoutOptions.StartAndExpand
                                },
                                new Label
                                {
                                    FontAttributes = Xamarin.Forms.FontAttributes.Bold,
                                    Text = "FAQs",
                                    VerticalOptions = LayoutOptions.CenterAndExpand,
                                    Margin = new Thickness(5, 0, 0, 0)
                                },
                                new Image { Style = (Style)Resources["ForwardArrowStyle"] }
                            }
                        },
                        new StackLayout
                        {
                            Children = { new BoxView { Style = (Style)Resources["BvStyle"] } }
                        },
                        new StackLayout
                        {
                            Children = { new BoxView { Style = (Style)Resources["BvStyle"] } }
                        },
                        new StackLayout
                        {
                            Orientation = StackOrientation.Horizontal,
                            GestureRecognizers = { Tap(Logout_OnTapped) },
                            Children =
                            {
                                new Image
                                {
                                    Source = "door.png",
                                    Aspect = Aspect.AspectFill,
                                    HeightRequest = 35,
                                    WidthRequest = 35,
                                    VerticalOptions = LayoutOptions.StartAndExpand
                                },
                                new Label
                                {
                                    FontAttributes = Xamarin.Forms.FontAttributes.Bold,
                                    Text = "Logout",
                                    VerticalOptions = LayoutOptions.CenterAndExpand,
                                    Margin = new Thickness(5, 0, 0, 0)
                                },
                                new Image { Style = (Style)Resources["ForwardArrowStyle"] }
                            }
                        }
                    }
                }
            }, new Rectangle(0, 1, 1, 0.9));

            MiscCard = new StackLayout
            {
                Margin = new Thickness(0, 20, 0, 0),
                IsVisible = false,
                Children =
                {
                    new AbsoluteLayout { Children = { MiscCard1, MiscCard2 } }
                }
            };

            VersionLabel = new Label
            {
                FontSize = smallSize,
                TextColor = Color.DarkGray,
                HorizontalOptions = LayoutOptions.StartAndExpand
            };
            TermsLink = new Label
            {
                Text = "Terms of Use",
                FontSize = smallSize,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                TextColor = brandRed,
                GestureRecognizers = { Tap(TermsOfUse_OnTapped) }
            };
            StackLayout VersionControl = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Margin = new Thickness(0, 20, 0, 0),
                Children = { VersionLabel, TermsLink }
            };

            MainScroll = new ScrollView
            {
                Padding = new Thickness(10, 5, 10, 5),
                Content = new StackLayout
                {
                    Children =
                    {
                        ProfileSection,
                        PaymentSection,
                        ChatSection,
                        SettingsSection,
                        MiscCard,
                        VersionControl
                    }
                }
            };

            MainFrame = Place(new Frame
            {
                BackgroundColor = Color.White,
                CornerRadius = 5,
                HasShadow = true,
                Padding = new Thickness(0, 0, 0, 0),
                Margin = new Thickness(0, 0, 0, 0),
                Content = MainScroll
            }, new Rectangle(0.5, 1, 0.9, 0.8));

            this.Content = new AbsoluteLayout
            {
                Children = { AbsLayout, Backdrop, MainFrame }
            };
        }
    }
}
