/*
 * Shows a settings screen where the user picks a preferred video quality and turns new-episode
 * notifications on or off, keeping both choices in the default shared preferences. OnCreateView
 * inflates the layout, reads the stored values to fill the summary texts, and builds two dialogs
 * whose option rows are wired to click handlers. Tapping a summary row marks the current choice in
 * its dialog and shows it. Tapping an option calls updatequality or updatenotify, which save the
 * value, refresh the summary and icons, and close the dialog. A notification change is sent to the
 * server, with the registration token and the Firebase device token, before it is saved locally.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using System;
using Android.Preferences;
using Android.Graphics;
using Google.Android.Material.Button;
using Android.Runtime;
using CysaVel.Functions;
using Firebase.Iid;
using Xamarin.Essentials;


namespace CysaVel.Fragments
{
    public class SettingsFragment : Android.App.Fragment

    {
        /// <summary>
        /// Taken from the container in OnCreateView and used to build both dialogs, so the dialogs
        /// exist only after the view is created.
        /// </summary>
        public Context _context;
        View view;
        public ISharedPreferences _settings;
        MaterialButton btn_back;
        RelativeLayout _quality_frame, _btn480, _btn720, _btn1080, _new_episodes_frame, _btn_on, _btn_off;
        ImageView _icon480, _icon720, _icon1080, _icon_notify_on, _icon_notify_off;
        TextView  _app_version, _user_quality, _settings_notify_header, _new_episodes_data;
        Dialog _qualityDialog, _notifyDialog;
        /// <summary>
        /// Used only by updatenotify to send the notification setting to the server.
        /// </summary>
        api_class api = new api_class();
        /// <summary>
        /// Cached quality string such as "480". Its default matches the fallback used for every
        /// "user_quality" read. OnCreateView, _quality_frame_Click and updatequality overwrite it.
        /// </summary>
        string quality = "480";




        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }


        public override Android.Views.View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            // Reads container.Context directly, so this method expects a non-null container; a
            // null one throws here.
            _context = container.Context;
            view = inflater.Inflate(Resource.Layout.fragment_settings, container, false);
            // Every handler below reads and writes this same preference store.
            _settings = PreferenceManager.GetDefaultSharedPreferences(Android.App.Application.Context);
            this.Activity.Window.SetStatusBarColor(Resources.GetColor(Resource.Color.blackoverlaycolor));
            _quality_frame = view.FindViewById<RelativeLayout>(Resource.Id.quality_frame);
            _app_version = view.FindViewById<TextView>(Resource.Id.app_version);
            btn_back = view.FindViewById<MaterialButton>(Resource.Id.btn_back);
            _new_episodes_frame = view.FindViewById<RelativeLayout>(Resource.Id.new_episodes);
            _settings_notify_header = view.FindViewById<TextView>(Resource.Id.settings_notify_header);
            _new_episodes_data = view.FindViewById<TextView>(Resource.Id.new_episodes_data);

            //If user not registred - hide notify section
            if (_settings.GetString("registred_token", "") == "")
            {
                _new_episodes_frame.Visibility = ViewStates.Gone;
                _settings_notify_header.Visibility = ViewStates.Gone;
            }
            else
            {
               
                // For a registered user the summary follows the stored flag: only "0" or a missing
                // key shows the off text, and any other stored value shows the on text.
                _new_episodes_frame.Visibility = ViewStates.Visible;
                _settings_notify_header.Visibility = ViewStates.Visible;
                if (_settings.GetString("enable_notification", "0") == "0")
                {
                    _new_episodes_data.Text = Resources.GetString(Resource.String.settings_notify_off);
                }
                else
                {
                    _new_episodes_data.Text = Resources.GetString(Resource.String.settings_notify_on);
                }
            }
            // The dialog's rows and icons are looked up on the dialog after SetContentView, not on
            // the fragment view, because they belong to notify_dialog.
            _notifyDialog = new Dialog(_context);
            _notifyDialog.SetContentView(Resource.Layout.notify_dialog);
            _notifyDialog.Window.SetBackgroundDrawableResource(Resource.Drawable.overdialog);
            _btn_on = _notifyDialog.FindViewById<RelativeLayout>(Resource.Id.btn_on);
            _btn_off = _notifyDialog.FindViewById<RelativeLayout>(Resource.Id.btn_off);
            _icon_notify_on = _notifyDialog.FindViewById<ImageView>(Resource.Id.icon_notify_on);
            _icon_notify_off = _notifyDialog.FindViewById<ImageView>(Resource.Id.icon_notify_off);
            _btn_on.Click += _btn_on_Click;
            _btn_off.Click += _btn_off_Click;
            // The frame is hidden when no token is stored, so this click path only runs for
            // registered users.
            _new_episodes_frame.Click += _new_episodes_frame_Click;

            _user_quality = view.FindViewById<TextView>(Resource.Id.user_quality);
            _qualityDialog = new Dialog(_context);
            _qualityDialog.SetContentView(Resource.Layout.quality_dialog);
            _qualityDialog.Window.SetBackgroundDrawableResource(Resource.Drawable.overdialog);

            _btn480 = _qualityDialog.FindViewById<RelativeLayout>(Resource.Id.btn480);
            _btn720 = _qualityDialog.FindViewById<RelativeLayout>(Resource.Id.btn720);
            _btn1080 = _qualityDialog.FindViewById<RelativeLayout>(Resource.Id.btn1080);
            _icon480 = _qualityDialog.FindViewById<ImageView>(Resource.Id.icon480);
            _icon720 = _qualityDialog.FindViewById<ImageView>(Resource.Id.icon720);
            _icon1080 = _qualityDialog.FindViewById<ImageView>(Resource.Id.icon1080);
            // A missing key yields "480", so a new user sees "480p".
            quality = _settings.GetString("user_quality", "480");
            _user_quality.Text = $"{quality}p";
            _btn480.Click += _btn480_Click;
            _btn720.Click += _btn720_Click;
            _btn1080.Click += _btn1080_Click;
            _quality_frame.Click += _quality_frame_Click;
            // Shows the installed package's versionName, looked up with flags 0.
            _app_version.Text = Android.App.Application.Context.ApplicationContext.PackageManager
                            .GetPackageInfo(Android.App.Application.Context.ApplicationContext.PackageName, 0)
                            .VersionName;
            btn_back.Click += Btn_back_Click;
            // Hides MainActivity's static no-internet overlay so that it does not cover this
            // screen.
            MainActivity.no_internet_layout.Visibility = ViewStates.Gone;
            return view;

        }

        /// <summary>
        /// Dismiss runs straight after updatenotify returns at its first await, so the dialog
        /// closes before the server responds.
        /// </summary>
        private void _btn_off_Click(object sender, EventArgs e)
        {
            updatenotify("0");
            _notifyDialog.Dismiss();
        }

        private void _btn_on_Click(object sender, EventArgs e)
        {
            updatenotify("1");
            _notifyDialog.Dismiss();
        }

        private void _new_episodes_frame_Click(object sender, EventArgs e)
        {

            // Marks the stored choice in the dialog. Unknown values fall to the off icon, like
            // "0".
            switch (_settings.GetString("enable_notification", "0"))
            {
                case "0":
                    _icon_notify_on.Visibility = ViewStates.Gone;
                    _icon_notify_off.Visibility = ViewStates.Visible;

                    break;

                case "1":
                    _icon_notify_on.Visibility = ViewStates.Visible;
                    _icon_notify_off.Visibility = ViewStates.Gone;

                    break;

                default:
                    _icon_notify_on.Visibility = ViewStates.Gone;
                    _icon_notify_off.Visibility = ViewStates.Visible;

                    break;

            }
            _notifyDialog.Show();
        }

        private void _btn1080_Click(object sender, EventArgs e)
        {
            updatequality("1080");
            _qualityDialog.Dismiss();

        }

        private void _btn720_Click(object sender, EventArgs e)
        {
            updatequality("720");
            _qualityDialog.Dismiss();
        }

        private void _btn480_Click(object sender, EventArgs e)
        {
            updatequality("480");
            _qualityDialog.Dismiss();
        }

        /// <summary>
        /// The server request is awaited before anything is saved, so the local flag, the summary
        /// and the icons change only after GetAsync_NoSplash completes. Because the method is async
        /// void, the click handlers cannot await it or catch its exceptions.
        /// </summary>
        private async void  updatenotify(string enabled)
        {
            // For example, with token "abc" and enabled "1" the URL ends in
            // "&token=abc&device_token=" followed by the current Firebase token and
            // "&notify_status=1". An empty token is sent if none is stored.
            await api.GetAsync_NoSplash($"{api.GetApiDomain()}.php?module=user" +
                      $"&action=update_notification" +
                      $"&token={_settings.GetString("registred_token", "")}" +
                      $"&device_token={FirebaseInstanceId.Instance.Token}" +
                      $"&notify_status={enabled}");
                ISharedPreferencesEditor setedit = _settings.Edit();
                // Сохраняем данные
                setedit.PutString("enable_notification", enabled);
                // Apply updates the in-memory preferences at once and writes to disk in the
                // background, so later GetString calls in this fragment already see the new flag.
                setedit.Apply();
                _user_quality.Text = $"{quality}p";
                // Keeps the dialog icons and the summary text in step with the saved value.
                // Anything other than "0" or "1" is shown as off.
                switch (enabled)
                {
                    case "0":
                        _icon_notify_on.Visibility = ViewStates.Gone;
                        _icon_notify_off.Visibility = ViewStates.Visible;
                        _new_episodes_data.Text = Resources.GetString(Resource.String.settings_notify_off);

                        break;

                    case "1":
                        _icon_notify_on.Visibility = ViewStates.Visible;
                        _icon_notify_off.Visibility = ViewStates.Gone;
                        _new_episodes_data.Text = Resources.GetString(Resource.String.settings_notify_on);
                        break;

                    default:
                        _icon_notify_on.Visibility = ViewStates.Gone;
                        _icon_notify_off.Visibility = ViewStates.Visible;
                        _new_episodes_data.Text = Resources.GetString(Resource.String.settings_notify_off);

                        break;

                }





        }
        /// <summary>
        /// Re-reads the stored value rather than trusting the field, so the dialog always marks
        /// what is actually saved.
        /// </summary>
        private void _quality_frame_Click(object sender, EventArgs e)
        {


            quality = _settings.GetString("user_quality", "480");

            switch (quality)
            {
                case "480":
                    _icon480.Visibility = ViewStates.Visible;
                    _icon720.Visibility = ViewStates.Gone;
                    _icon1080.Visibility = ViewStates.Gone;

                    break;

                case "720":
                    _icon480.Visibility = ViewStates.Gone;
                    _icon720.Visibility = ViewStates.Visible;
                    _icon1080.Visibility = ViewStates.Gone;


                    break;

                case "1080":
                    _icon480.Visibility = ViewStates.Gone;
                    _icon720.Visibility = ViewStates.Gone;
                    _icon1080.Visibility = ViewStates.Visible;


                    break;

                // An unrecognised stored value marks 480, the same as the fallback default.
                default:
                    _icon480.Visibility = ViewStates.Visible;
                    _icon720.Visibility = ViewStates.Gone;
                    _icon1080.Visibility = ViewStates.Gone;
                    break;

            }
            _qualityDialog.Show();
        }

        /// <summary>
        /// The parameter shadows the field, so this.quality is needed to update the cache. The
        /// value is saved without checking it against the three options.
        /// </summary>
        private void updatequality(string quality)
        {
            this.quality = quality;
            ISharedPreferencesEditor setedit = _settings.Edit();
            setedit.PutString("user_quality", quality);
            setedit.Apply();
            _user_quality.Text = $"{quality}p";
            // Icons are updated here as well, although _quality_frame_Click sets them again from
            // preferences each time the dialog opens.
            switch (quality)
            {
                case "480":
                    _icon480.Visibility = ViewStates.Visible;
                    _icon720.Visibility = ViewStates.Gone;
                    _icon1080.Visibility = ViewStates.Gone;

                    break;

                case "720":
                    _icon480.Visibility = ViewStates.Gone;
                    _icon720.Visibility = ViewStates.Visible;
                    _icon1080.Visibility = ViewStates.Gone;


                    break;

                case "1080":
                    _icon480.Visibility = ViewStates.Gone;
                    _icon720.Visibility = ViewStates.Gone;
                    _icon1080.Visibility = ViewStates.Visible;


                    break;

                default:
                    _icon480.Visibility = ViewStates.Visible;
                    _icon720.Visibility = ViewStates.Gone;
                    _icon1080.Visibility = ViewStates.Gone;
                    break;

            }
        }






        /// <summary>
        /// Uses the menu item's string form as the quality and saves it under the same key, then
        /// updates the summary text. Unlike updatequality, it changes neither the cached quality
        /// field nor the dialog icons.
        /// </summary>
        private void Quality_popup_MenuItemClick(object sender, PopupMenu.MenuItemClickEventArgs e)
        {
            string selectedQuality = e.Item.ToString();

            ISharedPreferencesEditor setedit = _settings.Edit();
            setedit.PutString("user_quality", selectedQuality);
            setedit.Apply();

            _user_quality.Text = $"{selectedQuality}p";
            // Logs the chosen value and the value read back from preferences, which already holds
            // it because Apply updates memory immediately.
            System.Console.WriteLine($"Selected: {selectedQuality}");
            System.Console.WriteLine($"Saved: {_settings.GetString("user_quality", "480")}");




        }


        private void Btn_back_Click(object sender, EventArgs e)
        {
            // Going back works by selecting the home item in MainActivity's static menu, not by
            // popping a fragment back stack.
            MainActivity.menu.SelectedItemId = Resource.Id.nav_home;
        }
    }
}
