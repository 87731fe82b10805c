// Stand-in for the insurer's sign-in server (/eportalauthserver): accounts with PBKDF2-hashed
// passwords, the password grant, bearer tokens kept here, one-time codes (not sent anywhere: the
// last one per user is kept for tests) and password change and reset.
using System.Security.Cryptography;

namespace PelneFen.Server;

class UserInfo
{
    public int? uuid;
    public DateTime birthDate;
    public string id, userName, firstName, lastName, email, phoneNumber, confirmphoneNumber, password, confirmPassword, address, gender,
        occupation, profilePicture, channel, clientUrl, agencyCode, status;
}

class SignInData
{
    public string userName, password, grant_type, code;
}

class ChangePasswordJson
{
    public string userName, oldPassword, newPassword, confirmPassword;
}

static class AuthServer
{
    const int MinPasswordLength = 6, MaxPasswordLength = 50, AdultAge = 18;
    const string PasswordAlphabet = "ABCDEFGHJKLMNPQRSTUVWXYZabcdefghijkmnpqrstuvwxyz23456789";

    public static void Map(RouteGroupBuilder g)
    {
        g.MapPost("/token", async (HttpRequest r) =>
        {
            var form = r.HasFormContentType ? await r.ReadFormAsync() : null;
            if (form == null || form["grant_type"] != "password")
                return Results.Json(new { error = "unsupported_grant_type", state = false, exception = 2 }, statusCode: 400);
            var u = Db.FindUser(form["username"]);
            // exception 1 (no such user) sends the app to the old portal's customers; 2 is any other refusal.
            if (u == null || !Db.CheckPassword(u, form["password"]))
                return Results.Json(new { error = "invalid_grant", error_description = "The user name or password is incorrect.", state = false, exception = u == null ? 1 : 2 }, statusCode: 400);
            return Results.Json(new { access_token = Db.IssueToken(u), token_type = "bearer", expires_in = 86400, userName = u.userName, state = true });
        });

        g.MapMethods("/api/account/userInfo", ["GET", "POST"], (HttpRequest r) => Db.Bearer(r) is { } u ? Results.Json(u) : Results.Unauthorized());

        g.MapPost("/api/account/register", (UserInfo i) =>
        {
            var err = Missing(i) ?? Clash(i, null);
            if (err == null && (i.password == null || i.password.Length < MinPasswordLength || i.password.Length > MaxPasswordLength))
                err = $"Your password should be {MinPasswordLength} to {MaxPasswordLength} characters long";
            if (err == null && i.password != i.confirmPassword) err = "The passwords do not match";
            if (err == null && (i.birthDate == default || i.birthDate.AddYears(AdultAge) > DateTime.Today)) err = $"You must be {AdultAge} years old or older";
            if (err != null) return new { state = false, succeeded = false, message = err, data = (User)null };
            var u = new User { uuid = Db.NextUuid(), id = Guid.NewGuid().ToString(), channel = "CUST" };
            Copy(i, u);
            u.userName = Blank(i.userName) ? (Blank(i.email) ? i.phoneNumber : i.email) : i.userName;
            Db.SetPassword(u, i.password);
            Db.Users.Add(u);
            return new { state = true, succeeded = true, message = "Your account has been created", data = u };
        });

        // Profile edits send null for what they leave alone, the password included, which this never changes.
        g.MapPost("/api/account/update", (HttpRequest r, UserInfo i) =>
        {
            var u = Db.Bearer(r);
            if (u == null) return Results.Unauthorized();
            var err = u.id != i.id && u.uuid != i.uuid ? "This is not your account" : Clash(i, u);
            if (err != null) return Results.Json(new { state = false, succeeded = false, message = err, data = (User)null });
            Copy(i, u);
            if (!Blank(i.email)) u.userName = i.email;
            return Results.Json(new { state = true, succeeded = true, message = "Your profile has been updated", data = u });
        });

        g.MapPost("/api/account/otp", (HttpRequest r, SignInData s) =>
        {
            var u = Db.Bearer(r) ?? SignedIn(s);
            if (u == null) return Results.Unauthorized();
            Db.Otps[u.uuid] = new Otp { code = RandomNumberGenerator.GetInt32(0, 1_000_000).ToString("D6") };
            var phone = u.phoneNumber ?? "";
            return Results.Json($"Code sent to ****{phone[Math.Max(0, phone.Length - 4)..]}");
        });

        g.MapPost("/api/account/verify", (HttpRequest r, SignInData s) =>
        {
            var u = Db.Bearer(r) ?? SignedIn(s);
            var ok = u != null && Db.Otps.TryGetValue(u.uuid, out var otp) && !otp.used && otp.code == s.code?.Trim();
            if (ok) Db.Otps[u.uuid].used = true;
            return new { state = ok, message = ok ? "Verified" : "The code is not valid" };
        });

        g.MapPost("/api/account/changePassword", (HttpRequest r, ChangePasswordJson c) =>
        {
            var u = Db.Bearer(r);
            if (u == null) return Results.Unauthorized();
            string err = null;
            if (Db.FindUser(c.userName) != u) err = "This is not your account";
            else if (!Db.CheckPassword(u, c.oldPassword)) err = "Your old password is not correct";
            else if (c.newPassword == null || c.newPassword.Length < MinPasswordLength || c.newPassword.Length > MaxPasswordLength)
                err = $"Your new password should be {MinPasswordLength} to {MaxPasswordLength} characters long";
            else if (c.newPassword != c.confirmPassword) err = "The new passwords do not match";
            if (err != null) return Results.Json(Reply.Fail(err));
            Db.SetPassword(u, c.newPassword);
            return Results.Json(Reply.Ok(null, "Your password has been changed"));
        });

        g.MapGet("/api/account/resetpassword", (string email) =>
        {
            var u = Db.Users.FirstOrDefault(x => Db.Same(x.email, email));
            if (u == null) return Reply.Fail("There is no account with that email");
            var password = RandomNumberGenerator.GetString(PasswordAlphabet, 10);
            Db.SetPassword(u, password);
            Db.Resets[u.email] = password;
            return Reply.Ok(null, "A new password has been sent to " + u.email);
        });

        g.MapPost("/api/userlogin", (SignInData s) => SignedIn(s) is { } u ? new { state = true, user = u } : new { state = false, user = (User)null });
    }

    static User SignedIn(SignInData s) => Db.FindUser(s?.userName) is { } u && Db.CheckPassword(u, s.password) ? u : null;

    static bool Blank(string s) => string.IsNullOrWhiteSpace(s);

    static string Missing(UserInfo i) =>
        Blank(i.firstName) ? "Your first name is required" : Blank(i.lastName) ? "Your last name is required"
        : Blank(i.phoneNumber) ? "Your phone number is required" : !Blank(i.email) && !i.email.Contains('@') ? "Please enter a valid email" : null;

    /// <summary>Another account already using the email, phone number or user name given.</summary>
    static string Clash(UserInfo i, User self) =>
        new[] { i.email, i.phoneNumber, i.userName }.Any(v => !Blank(v) && Db.FindUser(v) is { } other && other != self)
            ? "An account with this email or phone number already exists" : null;

    static void Copy(UserInfo i, User u)
    {
        u.firstName = i.firstName ?? u.firstName;
        u.lastName = i.lastName ?? u.lastName;
        u.email = i.email ?? u.email;
        u.phoneNumber = i.phoneNumber ?? u.phoneNumber;
        u.address = i.address ?? u.address;
        u.gender = i.gender ?? u.gender;
        u.occupation = i.occupation ?? u.occupation;
        u.profilePicture = i.profilePicture ?? u.profilePicture;
        u.channel = i.channel ?? u.channel;
        u.agencyCode = i.agencyCode ?? u.agencyCode;
        u.status = i.status ?? u.status;
        if (i.birthDate != default) u.birthDate = i.birthDate;
    }
}
