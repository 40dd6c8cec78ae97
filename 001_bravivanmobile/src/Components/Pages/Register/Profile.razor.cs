/*
 * A registration page at /register/profile that asks for first name, last name, date of birth and
 * sex at birth. Each field is bound straight to a MAUI Preferences entry, so a value is saved when
 * its input changes and read back on every render. Because of this, the entries stay filled after
 * the user leaves the page and returns. The render tree is built by hand, and after every render
 * the page calls the script function "RenderProfile". Proceed checks connectivity, then moves on
 * to the summary page, switching a button's loading state through JS before and after.
 */
using bravivan.mobile.Components.Pages._Shared;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Microsoft.Maui.Storage;
using bravivan.mobile.Resources.Resource.Text;
using System.Globalization;

namespace bravivan.mobile.Components.Pages.Register;

[Route("/register/profile")]
public class Profile : ComponentBase
{
    #region Some Local Variables

    /// <summary>
    /// No backing field: every read goes to Preferences and every write saves at once. The default
    /// empty string is what the input shows before anything has been entered.
    /// </summary>
    private string FirstName
    {
        get { return Preferences.Default.Get("Register-FirstName", string.Empty); }
        set { Preferences.Default.Set("Register-FirstName", value); }
    }

    private string LastName
    {
        get { return Preferences.Default.Get("Register-LastName", string.Empty); }
        set { Preferences.Default.Set("Register-LastName", value); }
    }

    /// <summary>
    /// Stored as 0 when unset, 1 when the Male radio was picked and 2 for Female, so 0 leaves both
    /// radios unchecked.
    /// </summary>
    private int Gender
    {
        get { return Preferences.Default.Get("Register-Gender", 0); }
        set { Preferences.Default.Set("Register-Gender", value); }
    }

    /// <summary>
    /// Day - Value
    /// </summary>
    private int DateOfBirthDay
    {
        // Reads 0 until a day is chosen, and no numeric day option carries that value.
        get { return Preferences.Default.Get("Register-DateOfBirthDay", 0); }
        set { Preferences.Default.Set("Register-DateOfBirthDay", value); }
    }

    /// <summary>
    /// Month - Value
    /// </summary>
    private int DateOfBirthMonth
    {
        // Holds 1 to 12 once chosen, because the month options are written as index plus one; it
        // reads 0 before that.
        get { return Preferences.Default.Get("Register-DateOfBirthMonth", 0); }
        set { Preferences.Default.Set("Register-DateOfBirthMonth", value); }
    }

    /// <summary>
    /// Year - Value
    /// </summary>
    private int DateOfBirthYear
    {
        // Holds a full year such as the first option's value (current year minus 14), or 0 when
        // unset.
        get { return Preferences.Default.Get("Register-DateOfBirthYear", 0); }
        set { Preferences.Default.Set("Register-DateOfBirthYear", value); }
    }

    /// <summary>
    /// Rebuilt on each access from the English culture, whatever the localizer's language.
    /// MonthNames has a 13th, empty entry, which the filter drops, leaving 12 names.
    /// </summary>
    private List<string> Months => new CultureInfo("en").DateTimeFormat.MonthNames.Where(a => !string.IsNullOrEmpty(a)).ToList();

    #endregion

    #region Injecting

    [Inject] private IInternetService internetService { get; set; }
    [Inject] private NavigationManager navigationManager { get; set; }
    [Inject] private IJSRuntime JS { get; set; }
    [Inject] private IStringLocalizer<TextResource> Localizer { get; set; }

    #endregion

    #region Rendering

    /// <summary>
    /// Sequence numbers are fixed literals for each source position so the renderer can diff one
    /// render against the next. Loop bodies reuse the same numbers on every pass.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "section");
        builder.AddAttribute(1, "class", "page-section page-user-settings-profile");
        builder.OpenComponent<_LogoPageHeader>(2);
        builder.CloseComponent();

        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "dashboard-content");
        builder.OpenElement(5, "div");
        builder.AddAttribute(6, "class", "row flex align-center horizontal-center");
        builder.OpenElement(7, "div");
        builder.AddAttribute(8, "class", "dashboard-content");

        builder.OpenElement(9, "h2");
        builder.AddAttribute(10, "class", "page-title");
        builder.AddContent(11, Localizer["register.your.profile"].Value);
        builder.CloseElement();

        builder.OpenElement(12, "p");
        builder.AddContent(13, Localizer["register.your.profile.desc"].Value);
        builder.CloseElement();

        builder.OpenElement(14, "div");

        // First name
        builder.OpenElement(15, "div");
        builder.AddAttribute(16, "class", "form-field");
        builder.OpenElement(17, "input");
        builder.AddAttribute(18, "type", "text");
        builder.AddAttribute(19, "placeholder", Localizer["shared.first.name"].Value);
        builder.AddAttribute(20, "id", "firstName");
        builder.AddAttribute(21, "class", "input-field");
        // The current Preferences value is formatted into the input. The binder on the next line
        // writes the changed text back through the setter. SetUpdatesAttributeName lets the
        // renderer know the browser changes "value" itself.
        builder.AddAttribute(22, "value", BindConverter.FormatValue(FirstName));
        builder.AddAttribute(23, "onchange", EventCallback.Factory.CreateBinder(this, (string value) => FirstName = value, FirstName));
        builder.SetUpdatesAttributeName("value");
        builder.CloseElement();
        builder.CloseElement();

        // Last name
        builder.OpenElement(24, "div");
        builder.AddAttribute(25, "class", "form-field");
        builder.OpenElement(26, "input");
        builder.AddAttribute(27, "type", "text");
        builder.AddAttribute(28, "placeholder", Localizer["shared.last.name"].Value);
        builder.AddAttribute(29, "id", "lastName");
        builder.AddAttribute(30, "class", "input-field");
        builder.AddAttribute(31, "value", BindConverter.FormatValue(LastName));
        builder.AddAttribute(32, "onchange", EventCallback.Factory.CreateBinder(this, (string value) => LastName = value, LastName));
        builder.SetUpdatesAttributeName("value");
        builder.CloseElement();
        builder.CloseElement();

        // Date of birth label
        builder.OpenElement(33, "div");
        builder.AddAttribute(34, "class", "row mt-3");
        builder.OpenElement(35, "div");
        builder.AddAttribute(36, "class", "form-field");
        builder.OpenElement(37, "label");
        builder.AddContent(38, Localizer["shared.date.of.birth"].Value);
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(39, "div");
        builder.AddAttribute(40, "class", "form-field dob");

        // Day
        builder.OpenElement(41, "div");
        builder.OpenElement(42, "select");
        builder.AddAttribute(43, "class", "select-field");
        builder.AddAttribute(44, "id", "DateOfBirthDay");
        builder.AddAttribute(45, "value", BindConverter.FormatValue(DateOfBirthDay));
        // The int binder converts the selected option's text to a number before the setter stores
        // it in Preferences.
        builder.AddAttribute(46, "onchange", EventCallback.Factory.CreateBinder(this, (int value) => DateOfBirthDay = value, DateOfBirthDay));
        builder.SetUpdatesAttributeName("value");
        builder.OpenElement(47, "option");
        builder.AddAttribute(48, "value");
        builder.AddContent(49, "-");
        builder.CloseElement();
        // The same 31 days are listed whatever month is selected.
        for (int day = 1; day <= 31; day++)
        {
            builder.OpenElement(50, "option");
            builder.AddAttribute(51, "value", day);
            builder.AddContent(52, day);
            builder.CloseElement();
        }
        builder.CloseElement();
        builder.CloseElement();

        // Month
        builder.OpenElement(53, "div");
        builder.OpenElement(54, "select");
        builder.AddAttribute(55, "class", "select-field");
        builder.AddAttribute(56, "id", "DateOfBirthMonth");
        builder.AddAttribute(57, "value", BindConverter.FormatValue(DateOfBirthMonth));
        builder.AddAttribute(58, "onchange", EventCallback.Factory.CreateBinder(this, (int value) => DateOfBirthMonth = value, DateOfBirthMonth));
        builder.SetUpdatesAttributeName("value");
        builder.OpenElement(59, "option");
        builder.AddAttribute(60, "value");
        builder.AddContent(61, "-");
        builder.CloseElement();
        var months = Months;
        for (int month = 0; month < months.Count; month++)
        {
            builder.OpenElement(62, "option");
            // Values start at 1, so January is 1. Labels are the first three letters, for example
            // "September" becomes "Sep".
            builder.AddAttribute(63, "value", month + 1);
            builder.AddContent(64, months[month].Substring(0, 3));
            builder.CloseElement();
        }
        builder.CloseElement();
        builder.CloseElement();

        // Year
        builder.OpenElement(65, "div");
        builder.OpenElement(66, "select");
        builder.AddAttribute(67, "class", "select-field");
        builder.AddAttribute(68, "id", "DateOfBirthYear");
        builder.AddAttribute(69, "value", BindConverter.FormatValue(DateOfBirthYear));
        builder.AddAttribute(70, "onchange", EventCallback.Factory.CreateBinder(this, (int value) => DateOfBirthYear = value, DateOfBirthYear));
        builder.SetUpdatesAttributeName("value");
        builder.OpenElement(71, "option");
        builder.AddAttribute(72, "value");
        builder.AddContent(73, "-");
        builder.CloseElement();
        // Years run newest first, from the current year minus 14 down to the current year minus
        // 99, which gives 86 options. With current year Y, the first option is Y-14 and the last
        // is Y-99.
        for (int year = DateTime.Now.Year - 14; year >= DateTime.Now.Year - 99; year--)
        {
            builder.OpenElement(74, "option");
            builder.AddAttribute(75, "value", year);
            builder.AddContent(76, year);
            builder.CloseElement();
        }
        builder.CloseElement();
        builder.CloseElement();

        builder.CloseElement();

        // Sex at birth label
        builder.OpenElement(77, "div");
        builder.AddAttribute(78, "class", "row mt-1");
        builder.OpenElement(79, "div");
        builder.AddAttribute(80, "class", "form-field");
        builder.OpenElement(81, "label");
        builder.AddContent(82, Localizer["shared.sex.at.birth"].Value);
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(83, "div");
        builder.AddAttribute(84, "class", "row mt-2");
        builder.OpenElement(85, "div");
        builder.AddAttribute(86, "class", "form-field");
        builder.OpenElement(87, "div");
        builder.AddAttribute(88, "class", "radio-con");

        // Male
        builder.OpenElement(89, "label");
        builder.AddAttribute(90, "class", "radio-container");
        builder.AddContent(91, Localizer["shared.male"].Value);
        builder.OpenElement(92, "input");
        builder.AddAttribute(93, "type", "radio");
        builder.AddAttribute(94, "name", "Gender");
        // Checked follows the stored value. The change handler ignores the event data and stores
        // the fixed code for this radio.
        builder.AddAttribute(95, "checked", Gender == 1);
        builder.AddAttribute(96, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, () => { Gender = 1; }));
        builder.AddAttribute(97, "id", "GenderMale");
        builder.CloseElement();
        builder.AddMarkupContent(98, "<span class=\"checkmark\"></span>");
        builder.CloseElement();

        // Female
        builder.OpenElement(99, "label");
        builder.AddAttribute(100, "class", "radio-container");
        builder.AddContent(101, Localizer["shared.female"].Value);
        builder.OpenElement(102, "input");
        builder.AddAttribute(103, "type", "radio");
        builder.AddAttribute(104, "name", "Gender");
        // Same pattern as Male, with code 2.
        builder.AddAttribute(105, "checked", Gender == 2);
        builder.AddAttribute(106, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, () => { Gender = 2; }));
        builder.AddAttribute(107, "id", "GenderFemale");
        builder.CloseElement();
        builder.AddMarkupContent(108, "<span class=\"checkmark\"></span>");
        builder.CloseElement();

        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        // Proceed button
        builder.OpenElement(109, "div");
        builder.AddAttribute(110, "class", "form-field flex");
        // NavLink is given no href here. The onclick parameter is passed to its rendered anchor as
        // an extra attribute, so Proceed decides where to go.
        builder.OpenComponent<NavLink>(111);
        builder.AddComponentParameter(112, "id", "btnProceed");
        builder.AddComponentParameter(113, "class", "btx-btn rectangle");
        builder.AddComponentParameter(114, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Proceed));
        builder.AddAttribute(115, "ChildContent", (RenderFragment)(child => child.AddContent(0, Localizer["shared.proceed"].Value)));
        builder.CloseComponent();
        builder.CloseElement();

        builder.AddMarkupContent(116, "<br>");

        // Back link
        builder.OpenComponent<NavLink>(117);
        // Going back leaves the saved Preferences entries in place for a later visit.
        builder.AddComponentParameter(118, "href", "/register/account");
        builder.AddAttribute(119, "ChildContent", (RenderFragment)(child => child.AddContent(0, Localizer["shared.back"].Value)));
        builder.CloseComponent();

        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        // Texts read by the page script
        void AddHiddenValue(int sequence, string id, string key)
        {
            builder.OpenElement(sequence, "input");
            builder.AddAttribute(sequence + 1, "type", "hidden");
            builder.AddAttribute(sequence + 2, "id", id);
            builder.AddAttribute(sequence + 3, "value", Localizer[key].Value);
            builder.CloseElement();
        }

        // Base numbers step by 4 so the four numbers of one call never overlap the next call's.
        // The last call, at 152, ends at 155.
        AddHiddenValue(120, "Account_Sex_At_Birth", "account.sex.at.birth");
        AddHiddenValue(124, "Account_Sex_At_Birth_Message", "account.sex.at.birth.message");
        AddHiddenValue(128, "Account_Invalid_Date_Of_Birth", "account.invalid.date.of.birth");
        AddHiddenValue(132, "Account_Invalid_Date_Of_Birth_Message", "account.invalid.date.of.birth.message");
        AddHiddenValue(136, "Account_Invalid_Last_Name", "accont.invalid.last.name");
        AddHiddenValue(140, "Account_Invalid_Last_Name_Message", "accont.invalid.last.name.message");
        AddHiddenValue(144, "Account_Invalid_First_Name", "accont.invalid.first.name");
        AddHiddenValue(148, "Account_Invalid_First_Name_Message", "accont.invalid.first.name.message");
        AddHiddenValue(152, "Shared_OK", "shared.ok");

        // Closes the section opened at the top, so the hidden inputs sit inside it after the four
        // inner divs.
        builder.CloseElement();
    }

    #endregion

    #region Overrides

    /// <summary>
    /// firstRender is not checked, so the script runs after every render, including the re-render
    /// that follows each field change.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        await JS.InvokeVoidAsync("RenderProfile");
    }

    #endregion

    #region Proceed method

    /// <summary>
    /// Does not check the entered fields itself. It only checks connectivity and navigates.
    /// </summary>
    private async Task Proceed()
    {
        try
        {
            // The loading state is switched on for the element named "login" before the network
            // check, which may take time.
            await JS.InvokeVoidAsync("ButtonLoading", "login", true);
            // Check internet connection before do the following code
            if (!await internetService.IsInternetConnected())
            {
                // Offline: an error alert is shown and the page stays put. The arguments are
                // title, message, button text and the "error" type.
                await JS.InvokeVoidAsync("Alert", Localizer["shared.no.internet"].Value, Localizer["error.message.error.please.try.againg.later"].Value, Localizer["shared.ok"].Value, "error");
            }
            else
            {
                // Proceed
                navigationManager.NavigateTo("/register/summary", false, false);
            }
            // NavigateTo does not wait, so the loading state is cleared on both the offline and
            // the navigated paths.
            await JS.InvokeVoidAsync("ButtonLoading", "login", false);
        }
        catch (Exception ex)
        {
            // Cleared before the alert so the button is not left loading. The exception's own
            // message is shown as the alert text.
            await JS.InvokeVoidAsync("ButtonLoading", "login", false);
            await JS.InvokeVoidAsync("Alert", Localizer["shared.error"].Value, ex.Message, Localizer["shared.ok"].Value, "error");
        }
    }

    #endregion
}
