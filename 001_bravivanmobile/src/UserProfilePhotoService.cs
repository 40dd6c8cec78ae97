/*
 * Turns a picked image file into the user's profile photo and thumbnail, stores both in the local
 * user database and uploads them to the cloud when it can. UpdateAsync reads the file and builds
 * both sizes with Resize. It saves them locally with a pending-upload flag set, then clears that
 * flag only after a successful upload. GetAsync reads back either stored size.
 */
using AutoMapper;
using bravivan.mobile.data;
using bravivan.mobile.data.Database.Model;
using bravivan.mobile.model;
using bravivan.shared.api.contract.model;
using Sentry;
using SkiaSharp;

namespace bravivan.mobile
{
    public class UserProfilePhotoService : IUserProfilePhotoService
    {
        IProfilePhotoApiService _profilePhotoApiService;
        IMapper _mapper;
        IUserDatabaseService _userDatabaseService;
        IInternetService _internetService;
        public UserProfilePhotoService(
            IProfilePhotoApiService profilePhotoApiService,
            IMapper mapper,
            IUserDatabaseService userDatabaseService,
            IInternetService internetService)
        {
            _profilePhotoApiService = profilePhotoApiService;
            _mapper = mapper;
            _userDatabaseService = userDatabaseService;
            _internetService = internetService;
        }
        public async Task<BaseTabletModel<User>> UpdateAsync(string fileName)
        {
            try
            {
                byte[] bytes = File.ReadAllBytes(fileName);
                byte[] photo = Resize(250, 250, bytes);
                byte[] thumbnail = Resize(40, 40, bytes);
                // Passes true as the pending flag; only the successful upload below sets it back
                // to false.
                UserDbModel user = await _userDatabaseService.UpdatePhotoAsync(photo, thumbnail, true);
                // With no connection or no cloud id, the upload is skipped and the pending flag
                // stays set.
                if (await _internetService.IsInternetConnected() && user?.CloudUserId != null)
                {
                    Response<EmptyDataResponse> response = await _profilePhotoApiService.CreateAsync(new shared.api.contract.model.User.CreateUserProfilePhotoRequest
                    {
                        UserId = user.CloudUserId.Value.ToString(),
                        Photo = photo,
                        Thumbnail = thumbnail
                    });
                    // A failed response throws nothing, so the flag stays set and the call still
                    // returns success.
                    if (response.IsSuccessful)
                        await _userDatabaseService.UpdatePendingProfilePhotoStatusAsync(false);
                }

                // Returns the locally updated user whether the upload ran, failed or was skipped.
                return BaseTabletModel<User>.Success(_mapper.Map<User>(user));
            }
            catch (Exception ex)
            {
                SentrySdk.CaptureException(ex);
                // Any exception, such as an unreadable file or an image that cannot be decoded, is
                // reported to Sentry and returned as a fail result carrying a message key.
                return BaseTabletModel<User>.Fail("error.message.error.please.try.againg.later");
            }
        }

        public async Task<byte[]> GetAsync(bool thumbnail)
        {
            try
            {
                UserDbModel user = await _userDatabaseService.GetUserAsync();
                // A null user throws here, and the catch below turns that into a null result.
                return thumbnail ? user.Thumbnail : user.Photo;
            }
            catch (Exception ex)
            {
                SentrySdk.CaptureException(ex);
                return null;
            }
        }

        public byte[] Resize(int width, int height, byte[] imageData)
            => Resize(width, height, imageData, SKColors.White);
        public byte[] Resize(int width, int height, byte[] imageData, SKColor color)
        {
            using SKMemoryStream inputStream = new SKMemoryStream(imageData);
            using SKBitmap inputBitmap = SKBitmap.Decode(inputStream);

            // Takes the smaller ratio so the whole image fits; a 1000x500 source into 250x250
            // gives 0.25, so it is drawn at 250x125.
            float scaleFactor = Math.Min((float)width / inputBitmap.Width, (float)height / inputBitmap.Height);

            int scaledWidth = (int)(inputBitmap.Width * scaleFactor);
            int scaledHeight = (int)(inputBitmap.Height * scaleFactor);

            // Centres the scaled image; in that example posX is 0 and posY is (250 - 125) / 2 =
            // 62.
            int posX = (width - scaledWidth) / 2;
            int posY = (height - scaledHeight) / 2;

            using SKBitmap outputBitmap = new SKBitmap(width, height);
            using SKCanvas canvas = new SKCanvas(outputBitmap);
            // Fills the bars the scaled image leaves uncovered with the given colour, white in the
            // three-argument overload.
            canvas.Clear(color);
            canvas.DrawBitmap(inputBitmap, new SKRect(0, 0, inputBitmap.Width, inputBitmap.Height),
                             new SKRect(posX, posY, posX + scaledWidth, posY + scaledHeight));

            using SKImage image = SKImage.FromBitmap(outputBitmap);
            using SKData encoded = image.Encode(SKEncodedImageFormat.Jpeg, 100);
            return encoded.ToArray();
        }
    }
}
