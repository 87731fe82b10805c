/*
 * Wraps the sign-in account calls: a plain sign-in post, reading refreshed user data, getting a
 * security token, requesting a two-factor code, reading user info, verifying registration,
 * checking a previous-system user and migrating that user. Each method makes one plugin REST
 * client call and turns any exception into its own failure value. Callers therefore never see
 * exceptions, but they must recognise the different failure values: null, state false, an empty
 * access token, or a fixed error string. TwoFactor, LogIn and Verify send the caller's token along
 * with the sign-in data.
 */
using System;
using System.Threading.Tasks;
using Plugin.RestClient;
using PelneFen.APIEnpoints.POST;
using PelneFen.Models;
using PelneFen.Models.OldUser;
using PelneFen.Models.PostModels;

namespace PelneFen.Services.Post
{
    //*******************///
    //Service class for login ///
    //*******************///
    public class SigninService
    {

        //************************************************////
        //Async task method for login returns a responseed JSON///
        ////************************************************////
        public async Task<PostSigninReturnJson<ReturnUserData>> Signin(SignInData jsonSignin)
        {
            try
            {
                // Posts the sign-in data as JSON and reads the reply as a PostSigninReturnJson of
                // ReturnUserData.
                return await RestClient<SignInData, PostSigninReturnJson<ReturnUserData>>.PostAsync(ProductEndpoints.SigninUrl, jsonSignin);
            }
            catch (Exception e)
            {
                // On any failure the caller gets state false and no user, which is the same shape
                // as a rejected sign-in.
                return new PostSigninReturnJson<ReturnUserData>
                {
                    state = false,
                    user = null
                };
            }
        }

        public async Task<UpdatedData> NewUserData(string id)
        {
            try
            {
                // id is appended to the endpoint with no separator or escaping.
                return await RestClient<string, UpdatedData>.GetSingleAsync(ProductEndpoints.NewUserDataUrl + id);
            }
            catch (Exception e)
            {
                // Null signals failure here, unlike the state-false replies elsewhere in this
                // class.
                return null;
            }
        }

        //***************************************************////
        //Get security token on account signin////
        //***************************************************////
        public async Task<ReturnTokenData> GetToken(SignInData jsonSignin)
        {
            try
            {
                return await RestClient<SignInData, ReturnTokenData>.GetTokenAsync(ProductEndpoints.TokenUrl, jsonSignin);
            }
            catch (Exception e)
            {
                // access_token is an empty string on failure, so callers should test for emptiness
                // and not only for null.
                return new ReturnTokenData {

                    state = false,
                    access_token = ""
                };
            }
        }

        //***************************************************////
        //Get security token on account Two Factor////
        //***************************************************////
        public async Task<string> TwoFactor(SignInData data, string token)
        {
            try
            {
                return await RestClient<SignInData, string>.GetTwoFactorCode(ProductEndpoints.TwoFactorUrl, data, token);
            }
            catch (Exception e)
            {
                // This text is returned in place of a code, so callers must compare against it to
                // detect a failure.
                return "Error getting two factor code";
            }
        }


        //***************************************************////
        //Async task method for login returns a responseed JSON///
        ////***************************************************////
        public async Task<ReturnUserData> LogIn(SignInData jsonLogin, string token)
        {
            try
            {
                return await RestClient<SignInData, ReturnUserData>.GetUserInfoAsync(ProductEndpoints.UserInfoUrl, jsonLogin, token);
            }
            catch (Exception e)
            {
                // Null means the user info call failed.
                return null;
            }
        }

        //***************************************************////
        //Async task method for registration verification///
        ////***************************************************////
        public async Task<VerifyResponse> Verify(SignInData data, string token)
        {
            try
            {
                // A failed verification returns a VerifyResponse with only state set to false.
                return await RestClient<SignInData, VerifyResponse>.VerifyAsync(ProductEndpoints.VerifyUrl, data, token);
            }
            catch (Exception e)
            {
                return new VerifyResponse
                {
                    state = false
                };
            }
        }


        //**************************************************////
        //Async task method for old user verification///
        ////**************************************************////
        public async Task<OldUserResponse> CheckUser(OldUserJson json)
        {
            try
            {
                // Posts the OldUserJson body; a thrown exception becomes a reply with state false.
                return await RestClient<OldUserJson, OldUserResponse>.PostAsync(ProductEndpoints.OldUserUrl, json);
            }
            catch (Exception e)
            {
                return new OldUserResponse
                {
                    state = false
                };
            }
        }



        //**************************************************////
        //Async task method for user migration///
        ////**************************************************////
        public async Task<Response<object>> MigrateUser(UserMigrationJson json)
        {
            try
            {
                // Posts the migration body and reads a Response of object; exceptions become state
                // false.
                return await RestClient<UserMigrationJson, Response<object>>.PostAsync(ProductEndpoints.UserMigrationUrl, json);
            }
            catch (Exception e)
            {
                return new Response<object>
                {
                    state = false
                };
            }
        }



    }
}
