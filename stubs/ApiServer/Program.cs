// Stand-in for the app's web API (api.media-portal.example): start with
// dotnet run --project stubs/ApiServer -- --urls http://127.0.0.1:5080
ApiServer.Server.Create(args, new ApiServer.ApiState()).Run();
