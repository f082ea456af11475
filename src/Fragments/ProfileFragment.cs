/*
 * Shows the profile screen. The saved login token decides between a guest view and a logged-in
 * view with the user's login and a status label. Buttons open fixed links through a browser
 * chooser, open the login screen for guests, log out, or return to the home tab. Logging out
 * removes the saved account entries and switches the current view to the guest state in place.
 */
using System;

using Android.OS;
using Android.Views;
using Android.Widget;
using Android.App;
using Xamarin.Essentials;
using Android.Content;
using Android.Net;
using Google.Android.Material.Button;

namespace CysaVel.Fragments
{
    public class ProfileFragment : Fragment
    {
        public Context _context = null;
        View view;
        public ISharedPreferences _settings;
        MaterialButton btn_back;
        RelativeLayout _btn_vk;
        RelativeLayout _btn_telega;
        RelativeLayout _btn_telega_bot;
        RelativeLayout _btn_site_link;
        ImageView _btn_logout;
        RelativeLayout _profile_btn1;
        TextView _Guest_text;
        TextView _auth_text;
        /// <summary>
        /// Default label, kept when the saved status matches none of the known values.
        /// </summary>
        string user_status_text = "Пользователь";
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            _context = container.Context;
            view = inflater.Inflate(Resource.Layout.profile_fragment, container, false);
            _settings = Android.Preferences.PreferenceManager.GetDefaultSharedPreferences(Android.App.Application.Context);
            Activity.Window.SetStatusBarColor(Resources.GetColor(Resource.Color.MenuColor));

            _profile_btn1 = view.FindViewById<RelativeLayout>(Resource.Id.profile_btn1);
            _Guest_text = view.FindViewById<TextView>(Resource.Id.Guest_text);
            _auth_text = view.FindViewById<TextView>(Resource.Id.auth_text);
            _btn_logout = view.FindViewById<ImageView>(Resource.Id.btn_logout);
            _btn_vk = view.FindViewById<RelativeLayout>(Resource.Id.btn_vk);
            _btn_telega = view.FindViewById<RelativeLayout>(Resource.Id.btn_telega);
            _btn_telega_bot = view.FindViewById<RelativeLayout>(Resource.Id.btn_telega_bot);
            _btn_site_link = view.FindViewById<RelativeLayout>(Resource.Id.btn_site_link);
            btn_back = view.FindViewById<MaterialButton>(Resource.Id.btn_back);

            _btn_vk.Click += _btn_vk_Click;
            _btn_telega.Click += _btn_telega_Click;
            _btn_telega_bot.Click += _btn_telega_bot_Click;
            _btn_site_link.Click += _btn_site_link_Click;
            _profile_btn1.Click += _profile_btn1_Click;
            _btn_logout.Click += _btn_logout_Click;

            // An empty token means a guest: the login icon is shown and the status line is hidden.
            if (_settings.GetString("registred_token", "") == "")
            {
                _btn_logout.SetImageDrawable(Resources.GetDrawable(Resource.Drawable.icon_login_enter));
                _Guest_text.Text = Resources.GetString(Resource.String.guest_text);
                _auth_text.Text = Resources.GetString(Resource.String.auth_text);
                _auth_text.Visibility = ViewStates.Gone;
            }
            else
            {
                _btn_logout.SetImageDrawable(Resources.GetDrawable(Resource.Drawable.icon_login_exit));
                _Guest_text.Text = _settings.GetString("user_login","");
                // Maps the saved status, compared in upper case, to a display label; an unknown
                // status keeps the default label.
                switch (_settings.GetString("user_status","user").ToUpper())
                {
                    case "USER":
                        user_status_text = "Пользователь";
                        break;
                    case "DONATER":
                        user_status_text = "Спонсор";
                        break;
                    case "VIP":
                        user_status_text = "VIP";
                        break;
                    case "OWNER":
                        user_status_text = "Владелец";
                        break;
                    case "DEVELOPER":
                        user_status_text = "Разработчик";
                        break;
                }
                _auth_text.Text = user_status_text;

            }
            btn_back.Click += Btn_back_Click;
            return view;
        }

        /// <summary>
        /// Does nothing for guests. Otherwise it removes the four account keys in one edit and then
        /// shows the guest view. Apply writes the preferences in the background.
        /// </summary>
        private void _btn_logout_Click(object sender, EventArgs e)
        {
            if (_settings.GetString("registred_token", "") != "")
            {
                ISharedPreferencesEditor editor = _settings.Edit();
                editor.Remove("registred_token");
                editor.Remove("user_login");
                editor.Remove("skip_auth");
                editor.Remove("user_status");
                editor.Apply();

                _btn_logout.SetImageDrawable(Resources.GetDrawable(Resource.Drawable.icon_login_enter));
                _Guest_text.Text = Resources.GetString(Resource.String.guest_text);
                _auth_text.Text = Resources.GetString(Resource.String.auth_text);
                _auth_text.Visibility = ViewStates.Gone;
                Toast.MakeText(Application.Context, "Вы вышли из профиля", ToastLength.Short).Show();

            }
        }

        private void _btn_telega_bot_Click(object sender, EventArgs e)
        {
            ShareToBrowser("https://t.me/example_app_bot");
        }

        /// <summary>
        /// Goes back by selecting the home item in MainActivity's static menu.
        /// </summary>
        private void Btn_back_Click(object sender, EventArgs e)
        {
            MainActivity.menu.SelectedItemId = Resource.Id.nav_home;
        }

        /// <summary>
        /// Works only for guests. It clears MainActivity.main_fragment and adds the authorization
        /// fragment over frameLayout without a back-stack entry.
        /// </summary>
        private void _profile_btn1_Click(object sender, EventArgs e)
        {
            if (_settings.GetString("registred_token", "") == "")
            {
                MainActivity.main_fragment = "";
                FragmentTransaction fragmentTx = FragmentManager.BeginTransaction();
                AutorisationFragment autorisationFragment = new AutorisationFragment();
                fragmentTx.Add(Resource.Id.frameLayout, autorisationFragment);
                fragmentTx.Commit();
            }
        }

        private void _btn_site_link_Click(object sender, EventArgs e)
        {
            ShareToBrowser("https://site.example/");
        }

        private void _btn_telega_Click(object sender, EventArgs e)
        {
            ShareToBrowser("https://t.me/example_app_channel");
        }

        private void _btn_vk_Click(object sender, EventArgs e)
        {
            ShareToBrowser("https://vk.com/example_group");
        }

        private void ShareToBrowser(string url)
        {
            if(!url.StartsWith("http"))
            {
                url = "http://"+url;
            }
            var uri = Android.Net.Uri.Parse(url);
            var intent = new Intent(Intent.ActionView);
            intent.SetData(uri);
            var chooserIntent = Intent.CreateChooser(intent, "Открыть через");
            StartActivity(chooserIntent);
        }
    }
}
