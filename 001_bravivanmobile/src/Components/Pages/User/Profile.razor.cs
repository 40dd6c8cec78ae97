/*
 * Shows and edits the signed-in user's profile as a Blazor page at /user/profile, with a
 * hand-built render tree for the photo, the name inputs, the date-of-birth selects, the gender
 * radios and an update button. On initialisation the form properties are copied from LoginState, a
 * "UserProfileUpdate" message from TakeAPhoto is subscribed to, and the stored photo is loaded as
 * a data URI. UpdateUser checks the date, sends the form through IUserService, refreshes
 * LoginState and the shared metric globals, then navigates. Tapping the photo swaps the MAUI main
 * page for TakeAPhoto, and Dispose removes the message subscription.
 */
using System.Globalization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Microsoft.Maui.Controls;
using bravivan.mobile.Resources.Resource.Text;
using Microsoft.Maui.Devices;
using bravivan.mobile.data;
using bravivan.shared.metric;
using bravivan.mobile.Components.Pages._Shared;

namespace bravivan.mobile.Components.Pages.User;

[Route("/user/profile")]
public class Profile : ComponentBase, IDisposable
{
    /// <summary>
    /// Set before the main page is swapped and cleared in the finally block, so a click that
    /// arrives while the swap is running returns at once, and the flag is cleared even if building
    /// TakeAPhoto throws.
    /// </summary>
    private bool isNavigatingToTakePhoto = false;

    [Inject] private ISyncService syncService { get; set; } = default!;
    [Inject] private IUserProfilePhotoService userPhotoService { get; set; } = default!;
    [Inject] private IIdentityHubService identityHubService { get; set; } = default!;
    [Inject] LoginState loginState { get; set; } = default!;
    [Inject] NavigationManager navigationManager { get; set; } = default!;
    [Inject] IJSRuntime JS { get; set; } = default!;
    [Inject] IUserService userService { get; set; } = default!;
    [Inject] IStringLocalizer<TextResource> Localizer { get; set; } = default!;

    /// <summary>
    /// Holds either this bundled default path or a base64 data URI set by LoadProfileImage; it is
    /// bound to the img src.
    /// </summary>
    string imageSource = "images/settings/user-photo-default.png";

    private string FirstName { get; set; } = "";
    private string LastName { get; set; } = "";
    /// <summary>
    /// 1 means male and 2 means female, matching the radio buttons; any other value leaves both
    /// radios unchecked.
    /// </summary>
    private int Gender { get; set; }
    private int DateOfBirthDay { get; set; }
    private int DateOfBirthMonth { get; set; }
    private int DateOfBirthYear { get; set; }

    /// <summary>
    /// English month names come from a fixed "en" culture, so the labels do not follow the device
    /// language. The empty trailing entry of MonthNames is filtered out, leaving twelve. A new list
    /// is built on every read.
    /// </summary>
    private List<string> Months
    {
        get
        {
            var monthNames = new CultureInfo("en").DateTimeFormat.MonthNames;
            return monthNames.Where(a => !string.IsNullOrEmpty(a)).ToList();
        }
    }

    /// <summary>
    /// Sequence numbers are fixed literals that Blazor's diffing uses to match frames between
    /// renders. Inside the option loops the same numbers repeat on each pass. Keep each number tied
    /// to the same frame when editing.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "section");
        builder.AddAttribute(1, "class", "page-section page-user-settings-profile page-slide-in-from-right");

        builder.OpenComponent<_SettingsPageHeader>(2);
        builder.AddComponentParameter(3, "Title", Localizer["user.profile"].Value);
        builder.AddComponentParameter(4, "BackPath", "/user/settings");
        builder.CloseComponent();

        builder.AddMarkupContent(5, "\n    <br><br>\n    ");

        builder.OpenElement(6, "div");
        builder.AddAttribute(7, "class", "dashboard-content content");
        builder.OpenElement(8, "div");
        builder.AddAttribute(9, "class", "row flex align-center horizontal-center");
        builder.OpenElement(10, "div");
        builder.AddAttribute(11, "class", "dashboard-content");
        builder.OpenElement(12, "div");

        // Profile photo
        builder.OpenElement(13, "div");
        builder.AddAttribute(14, "class", "user-photo");
        builder.OpenElement(15, "img");
        builder.AddAttribute(16, "src", imageSource);
        // A click hands control to NavigateToTakePhoto, which replaces the whole MAUI page.
        builder.AddAttribute(17, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, NavigateToTakePhoto));
        builder.CloseElement();
        builder.CloseElement();

        builder.AddMarkupContent(18, "\n                    ");

        // First name
        builder.OpenElement(19, "div");
        builder.AddAttribute(20, "class", "form-field");
        builder.OpenElement(21, "input");
        builder.AddAttribute(22, "type", "text");
        builder.AddAttribute(23, "placeholder", Localizer["shared.first.name"].Value);
        builder.AddAttribute(24, "id", "firstName");
        builder.AddAttribute(25, "class", "input-field");
        builder.AddAttribute(26, "value", BindConverter.FormatValue(FirstName));
        // Together with SetUpdatesAttributeName this works like @bind. The value is formatted into
        // the input, and the change event writes the text back to FirstName, so the property
        // updates when the field commits, not on each keystroke.
        builder.AddAttribute(27, "onchange", EventCallback.Factory.CreateBinder(this, (string value) => FirstName = value, FirstName));
        builder.SetUpdatesAttributeName("value");
        builder.CloseElement();
        builder.CloseElement();

        builder.AddMarkupContent(28, "\n                    ");

        // Last name
        builder.OpenElement(29, "div");
        builder.AddAttribute(30, "class", "form-field");
        builder.OpenElement(31, "input");
        builder.AddAttribute(32, "type", "text");
        builder.AddAttribute(33, "placeholder", Localizer["shared.last.name"].Value);
        builder.AddAttribute(34, "id", "lastName");
        builder.AddAttribute(35, "class", "input-field");
        builder.AddAttribute(36, "value", BindConverter.FormatValue(LastName));
        builder.AddAttribute(37, "onchange", EventCallback.Factory.CreateBinder(this, (string value) => LastName = value, LastName));
        builder.SetUpdatesAttributeName("value");
        builder.CloseElement();
        builder.CloseElement();

        builder.AddMarkupContent(38, "\n                    ");

        // Date of birth
        builder.OpenElement(39, "div");
        builder.AddAttribute(40, "class", "form-field dob");

        builder.OpenElement(41, "div");
        builder.OpenElement(42, "select");
        builder.AddAttribute(43, "class", "select-field");
        builder.AddAttribute(44, "value", BindConverter.FormatValue(DateOfBirthDay));
        // Days 1 to 31 are offered for every month, so combinations such as 31 February can be
        // chosen here and are only rejected in UpdateUser.
        builder.AddAttribute(45, "onchange", EventCallback.Factory.CreateBinder(this, (int value) => DateOfBirthDay = value, DateOfBirthDay));
        builder.SetUpdatesAttributeName("value");
        for (var day = 1; day <= 31; day++)
        {
            builder.OpenElement(46, "option");
            builder.AddAttribute(47, "value", day);
            builder.AddContent(48, day);
            builder.CloseElement();
        }
        builder.CloseElement();
        builder.CloseElement();

        builder.AddMarkupContent(49, "\n                        ");

        builder.OpenElement(50, "div");
        builder.OpenElement(51, "select");
        builder.AddAttribute(52, "class", "select-field");
        builder.AddAttribute(53, "value", BindConverter.FormatValue(DateOfBirthMonth));
        builder.AddAttribute(54, "onchange", EventCallback.Factory.CreateBinder(this, (int value) => DateOfBirthMonth = value, DateOfBirthMonth));
        builder.SetUpdatesAttributeName("value");
        for (var month = 0; month < Months.Count; month++)
        {
            builder.OpenElement(55, "option");
            // Option values are 1-based, matching DateTime.Month, while the label is cut to three
            // letters, for example "January" becomes "Jan".
            builder.AddAttribute(56, "value", month + 1);
            builder.AddContent(57, Months[month].Substring(0, 3));
            builder.CloseElement();
        }
        builder.CloseElement();
        builder.CloseElement();

        builder.AddMarkupContent(58, "\n                        ");

        builder.OpenElement(59, "div");
        builder.OpenElement(60, "select");
        builder.AddAttribute(61, "class", "select-field");
        builder.AddAttribute(62, "value", BindConverter.FormatValue(DateOfBirthYear));
        builder.AddAttribute(63, "onchange", EventCallback.Factory.CreateBinder(this, (int value) => DateOfBirthYear = value, DateOfBirthYear));
        builder.SetUpdatesAttributeName("value");
        // Years run downward from 14 to 99 years before the current year. When the current year is
        // Y, the list holds Y-14 through Y-99, 86 options, newest first.
        for (var year = DateTime.Now.Year - 14; year >= DateTime.Now.Year - 99; year--)
        {
            builder.OpenElement(64, "option");
            builder.AddAttribute(65, "value", year);
            builder.AddContent(66, year);
            builder.CloseElement();
        }
        builder.CloseElement();
        builder.CloseElement();

        builder.CloseElement();

        builder.AddMarkupContent(67, "\n\n                    ");

        // Gender
        builder.OpenElement(68, "div");
        builder.AddAttribute(69, "class", "row flex space-between mt-1");
        builder.OpenElement(70, "div");
        builder.AddAttribute(71, "class", "form-field flex");
        builder.OpenElement(72, "div");
        builder.AddAttribute(73, "class", "radio-con");

        builder.OpenElement(74, "label");
        builder.AddAttribute(75, "class", "radio-container");
        builder.AddContent(76, Localizer["shared.male"].Value);
        builder.AddMarkupContent(77, "\n                                    ");
        builder.OpenElement(78, "input");
        builder.AddAttribute(79, "type", "radio");
        builder.AddAttribute(80, "name", "Gender");
        // The shared name "Gender" lets the browser uncheck the other radio. The change handler
        // ignores the event data and stores a constant.
        builder.AddAttribute(81, "checked", Gender == 1);
        builder.AddAttribute(82, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, () => Gender = 1));
        builder.AddAttribute(83, "id", "GenderMale");
        builder.CloseElement();
        builder.AddMarkupContent(84, "\n                                    <span class=\"checkmark\"></span>");
        builder.CloseElement();

        builder.AddMarkupContent(85, "\n                                ");

        builder.OpenElement(86, "label");
        builder.AddAttribute(87, "class", "radio-container");
        builder.AddContent(88, Localizer["shared.female"].Value);
        builder.AddMarkupContent(89, "\n                                    ");
        builder.OpenElement(90, "input");
        builder.AddAttribute(91, "type", "radio");
        builder.AddAttribute(92, "name", "Gender");
        builder.AddAttribute(93, "checked", Gender == 2);
        builder.AddAttribute(94, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, () => Gender = 2));
        builder.AddAttribute(95, "id", "GenderFemale");
        builder.CloseElement();
        builder.AddMarkupContent(96, "\n                                    <span class=\"checkmark\"></span>");
        builder.CloseElement();

        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        builder.AddMarkupContent(97, "\n                    ");

        // Update button
        builder.OpenElement(98, "div");
        builder.AddAttribute(99, "class", "form-field flex");
        builder.OpenComponent<NavLink>(100);
        builder.AddComponentParameter(101, "class", "btx-btn rectangle");
        // The click runs UpdateUser, which decides the navigation itself after the service call.
        builder.AddComponentParameter(102, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, UpdateUser));
        builder.AddAttribute(103, "ChildContent", (RenderFragment)(content =>
        {
            content.AddContent(104, Localizer["user.update.profile"].Value);
        }));
        builder.CloseComponent();
        builder.CloseElement();

        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        builder.AddMarkupContent(105, "\n\n");

        builder.OpenComponent<MenuFooter>(106);
        builder.CloseComponent();
    }

    /// <summary>
    /// Assumes loginState.User is already set; its date of birth is split into the three select
    /// values.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        FirstName = loginState.User.FirstName;
        LastName = loginState.User.LastName;
        Gender = loginState.User.Gender;
        DateOfBirthDay = loginState.User.DateOfBirth.Day;
        DateOfBirthMonth = loginState.User.DateOfBirth.Date.Month;
        DateOfBirthYear = loginState.User.DateOfBirth.Year;

        // Registered with this component as subscriber. When TakeAPhoto sends the message, the
        // page is reloaded with forceLoad true, which rebuilds the component so the new photo is
        // fetched again.
        MessagingCenter.Subscribe<TakeAPhoto>(this, "UserProfileUpdate", (sender) =>
       {
           navigationManager.NavigateTo("/user/profile", true);

       });

        await LoadProfileImage();
        await Task.CompletedTask;
    }

    /// <summary>
    /// Requests the full-size photo. Non-empty bytes become a PNG data URI. Null, empty bytes or
    /// any exception fall through to the default image path.
    /// </summary>
    private async Task LoadProfileImage()
    {
        try
        {
            var imageBytes = await userPhotoService.GetAsync(thumbnail: false);
            if (imageBytes != null && imageBytes.Length > 0)
            {
                imageSource = Convert.ToBase64String(imageBytes);
                imageSource = $"data:image/png;base64,{imageSource}";
                return;
            }
        }
        catch (Exception)
        {
        }

        // Default image
        imageSource = "images/settings/user-photo-default.png";
    }

    /// <summary>
    /// The flow is: validate the date, call the service, then handle one of three outcomes:
    /// success, expired session, or another error.
    /// </summary>
    async Task UpdateUser()
    {
        // Day and month are padded to two digits to fit the exact format, e.g. 5, 3, 1990 becomes
        // "05-03-1990". An impossible date, such as 31 April, is refused with an alert and nothing
        // is sent.
        if (!DateTime.TryParseExact($"{DateOfBirthDay:00}-{DateOfBirthMonth:00}-{DateOfBirthYear}", "dd'-'MM'-'yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime dob))
        {
            await JS.InvokeVoidAsync("Alert", Localizer["shared.validation.error"].Value, Localizer["error.message.date.of.birth.invalid.date"].Value, Localizer["shared.ok"].Value, "error");
            return;
        }
        // Sends the parsed DateTime, not the three raw select values.
        var userResult = await userService.UpdateUserAsync(FirstName, LastName, dob, Gender);

        if (userResult.IsSuccessful)
        {
            // SetLogin must run before the next two lines, because Gender and Age are read back
            // from loginState and would otherwise hold the old user's values.
            loginState.SetLogin(true, userResult.Data);
            GlobalMetricShared.Gender = loginState.Gender;
            GlobalMetricShared.Age = loginState.Age;
            navigationManager.NavigateTo("/user/settings", false, false);
            return;
        }

        // An Unauthenticated status code goes to the logout route with no alert.
        if (!userResult.IsSuccessful && userResult.StatusCode == (int)ApiInternalStatusCode.Unauthenticated)
        {
            //token expired, just logout user
            navigationManager.NavigateTo("/account/logout", false, false);
            return;
        }

        // Any other failure uses the service's message as a localization key for the alert text.
        await JS.InvokeVoidAsync("Alert", Localizer["shared.validation.error"].Value, Localizer[userResult.Message].Value, Localizer["shared.ok"].Value, "error");
    }

    private async Task NavigateToTakePhoto()
    {
        if (isNavigatingToTakePhoto) return;

        isNavigatingToTakePhoto = true;

        try
        {
            // Gives a tactile click before the page swap.
            HapticFeedback.Default.Perform(HapticFeedbackType.Click);
            // Replaces the application's MainPage with a new TakeAPhoto that shares this photo
            // service, so this Blazor page stops being shown until TakeAPhoto changes the page
            // back.
            Application.Current!.MainPage = new TakeAPhoto(userPhotoService);
        }
        finally
        {
            isNavigatingToTakePhoto = false;
        }
    }

    /// <summary>
    /// Unsubscribes with the same sender type, message name and subscriber used in
    /// OnInitializedAsync. Without this the handler would stay registered and could navigate after
    /// the component is gone.
    /// </summary>
    public void Dispose()
    {
        MessagingCenter.Unsubscribe<TakeAPhoto>(this, "UserProfileUpdate");
    }
}
