/*
 * Logs a user in or registers them with a single server request that carries the typed login and
 * password. On success it stores the returned token, the upper-cased login and skip_auth in the
 * default shared preferences. After a login it also reads the profile status, which
 * AnimeInfoFragment uses to decide whether to show ads. In both success cases it sends the
 * Firebase instance token to the server, then hands navigation back to the home tab through
 * MainActivity's shared statics.
 */
namespace CysaVel.Fragments
{
    using Android.App;
    using Android.Content;
    using Android.OS;
    using Android.Preferences;
    using Android.Views;
    using Android.Widget;
    using CysaVel.Functions;
    using Firebase.Iid;
    using Google.Android.Material.Button;
    using Google.Android.Material.Navigation;
    using Java.Security;
    using Newtonsoft.Json.Linq;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;

    public class AutorisationFragment : Fragment
    {
        public Context _context;
        api_class api = new api_class();
        View view;
        public ISharedPreferences _settings;
        Button _auth_btn;
        EditText _login, _password;
        MaterialButton btn_back;
        string _response, _profile_response;
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            
            _context = container.Context;
            view = inflater.Inflate(Resource.Layout.autorisation_layout, container, false);
            _settings = PreferenceManager.GetDefaultSharedPreferences(Application.Context);

            Activity.Window.SetStatusBarColor(Resources.GetColor(Resource.Color.colorPrimaryDark));
            _auth_btn = view.FindViewById<Button>(Resource.Id.btn_login_autorisation);
            _login = view.FindViewById<EditText>(Resource.Id._Login);
            _password = view.FindViewById<EditText>(Resource.Id._Password);
            btn_back = view.FindViewById<MaterialButton>(Resource.Id.btn_back);

            _auth_btn.Click += _auth_btn_Click;
            btn_back.Click += Btn_back_Click;
            return view;
        }

        /// <summary>
        /// Leaves by selecting nav_home on MainActivity.menu rather than by popping the back stack.
        /// </summary>
        void Btn_back_Click(object sender, EventArgs e)
        {
            MainActivity.menu.SelectedItemId = Resource.Id.nav_home;
        }

        /// <summary>
        /// Empty fields never reach the server; each empty one gets its own error mark. The reply
        /// is split on underscores: the first piece picks the branch, and the second is stored as
        /// the token, so only the text up to the next underscore is kept. A reply that matches no
        /// branch shows no message.
        /// </summary>
        async void _auth_btn_Click(object sender, EventArgs e)
        {
            if (_login.Text.Length > 0 && _password.Text.Length > 0)
            {
                var setedit = _settings.Edit();
                _response = await api.GetAsync(api.GetApiDomain() + ".php?module=user&action=register&login=" + Uri.EscapeDataString(_login.Text) + "&password=" + Uri.EscapeDataString(_password.Text));
                if (_response.Split("_")[0] == "registred")
                {
                    setedit.PutString("registred_token", _response.Split("_")[1]);
                    setedit.PutString("user_login", _login.Text.ToUpper());
                    setedit.PutBoolean("skip_auth", true);
                    // Applied before the request below, because that request reads registred_token
                    // back from _settings, and Apply updates the in-memory preferences at once.
                    setedit.Apply();
                    await api.GetAsync_NoSplash(api.GetApiDomain() + "/update_android_token/" + _settings.GetString("registred_token", "") + "/" + FirebaseInstanceId.Instance.Token);
                    Toast.MakeText(Application.Context, "Успешная регистрация", ToastLength.Short).Show();
                    GoToMain();
                }
                else if(_response.Split("_")[0] == "loggedin")
                {
                    setedit.PutString("registred_token", _response.Split("_")[1]);
                    setedit.PutString("user_login", _login.Text.ToUpper());
                    setedit.PutBoolean("skip_auth", true);

                    // A failed profile lookup or parse is swallowed, which only leaves user_status
                    // unchanged.
                    _profile_response = await api.GetAsync_NoSplash(api.GetApiDomain() + ".php?module=user_profile&action=get_info&token=" + _response.Split("_")[1]);
                    try
                    {
                        JObject ser = JObject.Parse(_profile_response);
                        List<JToken> data = ser.Children().ToList();
                        foreach (JProperty item in data)
                        {
                            item.CreateReader();
                            switch (item.Name)
                            {
                                case "data":
                                    foreach (JObject user_info in item.Values())
                                    {
                                        setedit.PutString("user_status", (string)user_info["status"]);
                                    }
                                    break;
                            }
                        }
                    }
                    catch (Exception ex) { }
                    setedit.Apply();

                    await api.GetAsync_NoSplash(api.GetApiDomain() + "/update_android_token/" + _settings.GetString("registred_token", "") + "/" + FirebaseInstanceId.Instance.Token);
                    Toast.MakeText(Application.Context, "Успешная авторизация", ToastLength.Short).Show();
                    GoToMain();
                }
                else if (_response.Split("_")[0] == "ERROR")
                {
                    Toast.MakeText(Application.Context, "Данные для входа неверны!", ToastLength.Short).Show();
                }
                else if (_response == "NOT_AVAILABLE")
                {
                    Toast.MakeText(Application.Context, "Регистрация недоступна!", ToastLength.Short).Show();
                }
                setedit.Apply();
            }
            else
            {
                if(_login.Text.Length == 0)
                {
                    _login.SetError("Поле не заполнено", Resources.GetDrawable(Resource.Drawable.error_outline_red));
                }
                if (_password.Text.Length == 0)
                {
                    _password.SetError("Поле не заполнено", Resources.GetDrawable(Resource.Drawable.error_outline_red));
                }
                Toast.MakeText(Application.Context, "Заполнены не все поля", ToastLength.Short).Show();
            }
        }

        /// <summary>
        /// Sets the shared navigation statics; AnimeInfoFragment.OnCreate later sets ignore_history
        /// back to false.
        /// </summary>
        private void GoToMain()
        {
            MainActivity.menu.SelectedItemId = Resource.Id.nav_home;
            MainActivity.main_fragment = "main";
            MainActivity.ignore_history = true;
        }
    }
}
