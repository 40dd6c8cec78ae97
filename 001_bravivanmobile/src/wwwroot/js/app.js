// Page scripts the Blazor pages call through IJSRuntime (JS.InvokeVoidAsync / InvokeAsync).
// Every function looks its elements up by id or class and returns quietly when they are not on
// the page, because most are called after every render, including renders before data loads.

function byId(id) { return document.getElementById(id); }
function each(selector, fn, root) { Array.prototype.forEach.call((root || document).querySelectorAll(selector), fn); }
function toNumber(v) { return v === null || v === undefined || v === '' ? NaN : parseFloat(String(v).replace(',', '.')); }
function shown(v) { return v !== null && v !== undefined && v !== 'null' ? String(v) : ''; }
function fireChange(el) { el.dispatchEvent(new Event('change', { bubbles: true })); }

// ---- Alerts, buttons, fields ----

function Alert(title, message, okText, type) {
    var overlay = document.createElement('div');
    overlay.className = 'alert-overlay';
    var box = document.createElement('div');
    box.className = 'alert-box alert-' + String(type || '').replace(/\W/g, '');
    var h = document.createElement('h3'); h.textContent = title || '';
    var p = document.createElement('p'); p.textContent = message || '';
    var ok = document.createElement('button');
    ok.type = 'button'; ok.className = 'alert-ok'; ok.textContent = okText || 'OK';
    ok.onclick = function () { overlay.remove(); };
    box.append(h, p, ok);
    overlay.appendChild(box);
    document.body.appendChild(overlay);
}

function ButtonLoading(name, isLoading) {
    Array.prototype.forEach.call(document.getElementsByClassName(name), function (b) {
        b.classList.toggle('is-loading', !!isLoading);
        if (isLoading) b.setAttribute('aria-disabled', 'true'); else b.removeAttribute('aria-disabled');
    });
}

function SetPasswordField(inputId, iconId) {
    var input = byId(inputId), icon = byId(iconId);
    if (!input || !icon) return;
    icon.onclick = function () { input.type = input.type === 'password' ? 'text' : 'password'; };
}

function GetInputValue(id) {
    var el = byId(id);
    return el ? el.value : '';
}

// Stops a Blazor onclick on the button (Blazor listens on document) while check() returns an
// alert to show instead.
function guardButton(button, check) {
    if (!button) return;
    button.onclick = function (e) {
        var problem = check();
        if (!problem) return;
        e.preventDefault();
        e.stopPropagation();
        Alert(GetInputValue(problem), GetInputValue(problem + '_Message'), GetInputValue('Shared_OK'), 'error');
    };
}

// ---- Header and footer ----

function DisplayHeaderFooter(show) {
    each('footer, .logo-page-header, .result-page-header', function (el) { el.style.display = show ? '' : 'none'; });
}

function RenderMenuFooter() {
    var path = location.pathname.toLowerCase();
    var current = path.indexOf('/user/') === 0 && path.indexOf('/user/home') !== 0 ? 'settings' : 'home';
    each('.main-menu a', function (a) { a.classList.toggle('active', a.classList.contains(current)); });
}

function PointCurrentPage() {
    var menu = byId('metricMenu-Div');
    if (!menu) return;
    var path = location.pathname.toLowerCase();
    each('a', function (a) {
        var href = (a.getAttribute('href') || '').toLowerCase();
        a.classList.toggle('active', href !== '' && (path === href || path.indexOf(href + '/') === 0));
    }, menu);
}

// ---- Register: account and profile ----

function RenderAccount() {
    var email = byId('Email'), password = byId('Password'), confirm = byId('ConfirmPassword');
    if (!email || !password || !confirm) return;
    function checks() {
        var p = password.value;
        return {
            'email-valid': /^[^\s@]+@[^\s@]+\.[^\s@]+$/.test(email.value.trim()),
            'password-length': p.length >= 8,
            'password-lower': /[a-z]/.test(p),
            'password-capital': /[A-Z]/.test(p),
            'password-number': /[0-9]/.test(p),
            'password-symbol': /[^A-Za-z0-9\s]/.test(p),
            'password-nospace': !/\s/.test(p),
            'password-match': p !== '' && p === confirm.value
        };
    }
    function show() {
        var c = checks();
        Object.keys(c).forEach(function (k) {
            each('img.' + k, function (img) { img.src = '/images/account/' + (c[k] ? 'valid' : 'invalid') + '.png'; });
        });
        return c;
    }
    email.oninput = password.oninput = confirm.oninput = show;
    show();
    guardButton(byId('btnProceed'), function () {
        var c = show();
        if (!c['email-valid']) return 'Account_Invalid_Email';
        var passwordOk = Object.keys(c).every(function (k) { return k === 'email-valid' || c[k]; });
        return passwordOk ? null : 'Account_Invalid_Password';
    });
}

function RenderProfile() {
    if (!byId('firstName')) return;
    guardButton(byId('btnProceed'), function () {
        if (!GetInputValue('firstName').trim()) return 'Account_Invalid_First_Name';
        if (!GetInputValue('lastName').trim()) return 'Account_Invalid_Last_Name';
        var d = toNumber(GetInputValue('DateOfBirthDay')), m = toNumber(GetInputValue('DateOfBirthMonth')), y = toNumber(GetInputValue('DateOfBirthYear'));
        var date = new Date(y, m - 1, d);
        if (!(d > 0 && m > 0 && y > 0) || date.getDate() !== d || date.getMonth() !== m - 1) return 'Account_Invalid_Date_Of_Birth';
        var male = byId('GenderMale'), female = byId('GenderFemale');
        if (!(male && male.checked) && !(female && female.checked)) return 'Account_Sex_At_Birth';
        return null;
    });
}

// ---- Slides (one reading per slide, previous/next arrows) ----

function slidesOf(container) {
    return Array.prototype.filter.call(container.children, function (c) { return !c.classList.contains('slide-arrow'); });
}

function showSlide(container, index) {
    var slides = slidesOf(container);
    if (!slides.length) return -1;
    index = Math.max(0, Math.min(slides.length - 1, isNaN(index) ? slides.length - 1 : index));
    container.dataset.slide = index;
    slides.forEach(function (s, i) {
        s.classList.toggle('active', i === index);
        s.classList.toggle('near', Math.abs(i - index) <= 2);
    });
    each('.slide-prev', function (b) { b.disabled = index <= 0; }, container);
    each('.slide-next', function (b) { b.disabled = index >= slides.length - 1; }, container);
    return index;
}

// Marks the container as a slider, adds its arrows once and shows the stored slide, else
// `start`, else the last one (the newest: the pages list readings oldest first).
function renderSlider(container, start, onSelect) {
    if (!container) return -1;
    container.classList.add('slides');
    if (!container.querySelector('.slide-arrow')) {
        ['prev', 'next'].forEach(function (dir) {
            var b = document.createElement('button');
            b.type = 'button';
            b.className = 'slide-arrow slide-' + dir;
            b.textContent = dir === 'prev' ? '\u2039' : '\u203A';
            b.onclick = function () {
                var i = showSlide(container, +container.dataset.slide + (dir === 'prev' ? -1 : 1));
                if (onSelect) onSelect(i);
            };
            container.appendChild(b);
        });
    }
    return showSlide(container, container.dataset.slide !== undefined ? +container.dataset.slide : start);
}

// kg / % / change radios (data-sync 1/2/3): the same choice on every slide, and only the
// matching figures shown.
function syncMetricRadios(root) {
    if (!root) return;
    var radios = root.querySelectorAll('.radio-metric[data-sync]');
    if (!radios.length) return;
    var classes = { '1': 'kg-metric', '2': 'percentage-metric', '3': 'change-metric' };
    function apply(sync) {
        root.dataset.sync = sync;
        each('.radio-metric[data-sync]', function (r) { r.checked = r.dataset.sync === sync; }, root);
        each('.kg-metric, .percentage-metric, .change-metric', function (el) {
            el.style.display = el.classList.contains(classes[sync]) ? '' : 'none';
        }, root);
    }
    Array.prototype.forEach.call(radios, function (r) { r.onchange = function () { apply(r.dataset.sync); }; });
    apply(root.dataset.sync || '1');
}

function RenderHumanBody() {
    var slider = document.querySelector('.body-slider');
    renderSlider(slider);
    syncMetricRadios(slider);
}

function RenderPhaseAngle() {
    renderSlider(document.querySelector('.phase-angle-slider'));
}

// 3 x 3 grid, ratings 1-9 row by row: fat high to low from the top, muscle low to high from left.
function RenderPhysiqueScore(models) {
    renderSlider(document.querySelector('.slim-graph-slider'));
    (models || []).forEach(function (m, i) {
        var grid = byId('physique-score-grid-' + i), point = byId('myscorePoint-' + i);
        if (!grid || !m) return;
        if (!grid.children.length) {
            for (var r = 1; r <= 9; r++) {
                var cell = document.createElement('div');
                cell.className = 'cell';
                cell.dataset.rating = r;
                cell.textContent = r;
                grid.appendChild(cell);
            }
        }
        each('.cell', function (c) { c.classList.toggle('active', +c.dataset.rating === m.rating); }, grid);
        if (!point) return;
        if (m.rating >= 1 && m.rating <= 9) {
            var cellSize = 80;
            point.style.display = '';
            point.style.left = 'calc(50% - ' + (1.5 * cellSize) + 'px + ' + (((m.rating - 1) % 3 + 0.5) * cellSize) + 'px)';
            point.style.top = ((Math.floor((m.rating - 1) / 3) + 0.5) * cellSize) + 'px';
        } else {
            point.style.display = 'none';
        }
    });
}

// ---- Gauges: a 270 degree arc open at the bottom ----

var GAUGE_START = 0.75 * Math.PI, GAUGE_SWEEP = 1.5 * Math.PI;

function gaugeAngle(min, max, value) {
    var f = max > min ? (value - min) / (max - min) : 0;
    return GAUGE_START + Math.max(0, Math.min(1, f)) * GAUGE_SWEEP;
}

function canvasIn(el, size) {
    var canvas = el.querySelector('canvas');
    if (!canvas) { canvas = document.createElement('canvas'); el.appendChild(canvas); }
    canvas.width = canvas.height = size;
    return canvas;
}

// The 75 fins round the gauge, coloured in turn from the comma-separated data-colour (or the
// colours given).
function drawFins(el, colours) {
    if (!el) return;
    var count = +el.dataset.count || 75, size = 230, c = size / 2;
    colours = (colours || (el.dataset.colour || '').split(',')).filter(Boolean);
    var ctx = canvasIn(el, size).getContext('2d');
    ctx.lineWidth = 3;
    for (var i = 0; i < count; i++) {
        var a = GAUGE_START + (i + 0.5) / count * GAUGE_SWEEP;
        ctx.strokeStyle = colours.length ? colours[Math.floor(i * colours.length / count)] : '#d0d5da';
        ctx.beginPath();
        ctx.moveTo(c + 100 * Math.cos(a), c + 100 * Math.sin(a));
        ctx.lineTo(c + 112 * Math.cos(a), c + 112 * Math.sin(a));
        ctx.stroke();
    }
}

// o: min, max, value (NaN: none), color, text, append, goal (NaN: no knob), goalText.
function drawGauge(el, o) {
    if (!el) return;
    var size = +el.dataset.size || 230, width = +el.dataset.width || 10, c = size / 2, r = c - 25;
    var ctx = canvasIn(el, size).getContext('2d');
    ctx.lineCap = 'round';
    ctx.lineWidth = width;
    ctx.strokeStyle = '#e0e4e8';
    ctx.beginPath(); ctx.arc(c, c, r, GAUGE_START, GAUGE_START + GAUGE_SWEEP); ctx.stroke();
    if (!isNaN(o.value)) {
        ctx.strokeStyle = o.color || '#38A9EF';
        ctx.beginPath(); ctx.arc(c, c, r, GAUGE_START, gaugeAngle(o.min, o.max, o.value)); ctx.stroke();
    }
    ctx.fillStyle = '#333';
    ctx.textAlign = 'center';
    ctx.textBaseline = 'middle';
    var font = Math.round(size * (+el.dataset.text_size || 0.22));
    do { ctx.font = 'bold ' + font + 'px sans-serif'; font -= 2; } while (ctx.measureText(o.text).width > r * 1.2 && font > 10);
    ctx.fillText(o.text, c, c - 6);
    if (o.append) { ctx.font = Math.round(size * 0.08) + 'px sans-serif'; ctx.fillText(o.append, c, c + size * 0.14); }
    if (!isNaN(o.goal)) {
        var a = gaugeAngle(o.min, o.max, o.goal);
        ctx.fillStyle = '#fff'; ctx.strokeStyle = '#333'; ctx.lineWidth = 2;
        ctx.beginPath(); ctx.arc(c + r * Math.cos(a), c + r * Math.sin(a), 9, 0, 2 * Math.PI); ctx.fill(); ctx.stroke();
        ctx.fillStyle = '#333'; ctx.font = 'bold ' + Math.round(size * 0.08) + 'px sans-serif';
        ctx.fillText(o.goalText, c, c + r * 0.75);
    }
}

// Places the labels of a .gauge-labels box at their values on the arc; with `numbers`, writes
// them first (the compare gauges' label boxes are rendered empty).
function placeLabels(box, min, max, numbers) {
    if (!box) return;
    if (numbers) {
        box.textContent = '';
        numbers.forEach(function (n) { var l = document.createElement('label'); l.textContent = n; box.appendChild(l); });
    }
    var labels = box.querySelectorAll('label'), c = 115, r = 70;
    Array.prototype.forEach.call(labels, function (l, i) {
        var v = toNumber(l.textContent);
        var a = isNaN(v) ? GAUGE_START + (labels.length > 1 ? i / (labels.length - 1) : 0) * GAUGE_SWEEP : gaugeAngle(min, max, v);
        l.style.left = (c + r * Math.cos(a)) + 'px';
        l.style.top = (c + r * Math.sin(a)) + 'px';
    });
}

// Draws a .GaugeMeter from its data-* attributes, with its fins and labels beside it.
function drawGaugeMeter(el, unitSymbol, goal, goalText) {
    var d = el.dataset, min = toNumber(d.min), max = toNumber(d.total);
    if (isNaN(min)) min = 0;
    drawGauge(el, {
        min: min, max: max, value: toNumber(d.used), color: d.color,
        text: shown(d.prepend) + shown(d.text), append: shown(d.append) || shown(unitSymbol),
        goal: goal, goalText: goalText
    });
    if (el.parentNode) placeLabels(el.parentNode.querySelector('.gauge-labels'), min, max);
}

function RenderGaugeMeters(unitSymbol) {
    each('.metric-fins', function (el) { drawFins(el); });
    each('.GaugeMeter', function (el) { drawGaugeMeter(el, unitSymbol, NaN); });
    var slider = document.querySelector('.gauge-slider');
    renderSlider(slider);
    syncMetricRadios(slider);
}

function RenderScoreGaugeMeters() {
    RenderGaugeMeters('');
}

// ---- Goal: gauge with a draggable knob, the #range-goal slider and -/+ buttons ----

function RenderGoal(min, max, interval, unitSymbol) {
    var range = byId('range-goal'), knob = byId('goal-knob'), target = byId('TargetValue');
    var gauge = document.querySelector('.goal-setting .GaugeMeter');
    var step = interval > 0 ? interval : 1, value;
    each('.goal-setting .metric-fins', function (el) { drawFins(el); });
    function set(v, commit) {
        value = isNaN(v) ? min : Math.max(min, Math.min(max, Math.round(v * 10) / 10));
        if (range) { range.value = value; range.parentNode.style.setProperty('--val', value); }
        if (knob) knob.value = value;
        if (gauge) drawGaugeMeter(gauge, unitSymbol, value, value + ' ' + (unitSymbol || ''));
        if (commit && target) { target.value = value; fireChange(target); }
    }
    var saved = toNumber(target && target.value);
    set(saved >= min && saved <= max ? saved : toNumber(range ? range.value : min), false);
    [range, knob].forEach(function (input) {
        if (!input) return;
        input.oninput = function () { set(toNumber(input.value), false); };
        input.onchange = function () { set(toNumber(input.value), true); };
    });
    var minus = byId('btnDecrease'), plus = byId('btnIncrease');
    if (minus) minus.onclick = function () { set(value - step, true); };
    if (plus) plus.onclick = function () { set(value + step, true); };
    if (gauge) {
        var dragging = false;
        var fromPointer = function (e) {
            var box = gauge.getBoundingClientRect();
            var a = Math.atan2(e.clientY - box.top - box.height / 2, e.clientX - box.left - box.width / 2);
            var d = (a - GAUGE_START + 4 * Math.PI) % (2 * Math.PI);
            if (d > GAUGE_SWEEP) d = d > GAUGE_SWEEP + (2 * Math.PI - GAUGE_SWEEP) / 2 ? 0 : GAUGE_SWEEP;
            return min + d / GAUGE_SWEEP * (max - min);
        };
        gauge.onpointerdown = function (e) { dragging = true; gauge.setPointerCapture(e.pointerId); set(fromPointer(e), false); };
        gauge.onpointermove = function (e) { if (dragging) set(fromPointer(e), false); };
        gauge.onpointerup = function (e) { if (dragging) { dragging = false; set(fromPointer(e), true); } };
    }
}

// ---- Compare: the latest reading's gauge, the average gauge and the age slider ----

function RenderCompare(hasLatest, min, max, valueColour, numberList, valueInUnit, unitSymbol, digitToRound, colourList) {
    min = toNumber(min); max = toNumber(max);
    if (isNaN(min)) min = 0;
    if (isNaN(max)) max = 100;
    var value = hasLatest ? toNumber(valueInUnit) : NaN;
    drawFins(byId('LatestMetricFins'), colourList || []);
    placeLabels(byId('LatestGaugeLabels'), min, max, numberList || []);
    drawGauge(byId('LatestGaugeMeter'), {
        min: min, max: max, value: value, color: valueColour,
        text: isNaN(value) ? '-' : value.toFixed(Math.max(0, digitToRound || 0)), append: unitSymbol || '', goal: NaN
    });
    drawFins(byId('AverageMetricFins'), colourList || []);
    placeLabels(byId('AverageGaugeLabels'), min, max, numberList || []);
    drawGauge(byId('AverageGaugeMeter'), { min: min, max: max, value: NaN, text: '-', append: unitSymbol || '', goal: NaN });

    var ages = document.querySelector('.age-slider'), age = byId('CurrentAge');
    if (!ages) return;
    function select(i) {
        var item = slidesOf(ages)[i];
        if (!item || !age) return;
        age.value = item.textContent.trim();
        fireChange(age);
    }
    var start = renderSlider(ages, Math.floor(slidesOf(ages).length / 2), select);
    ages.onclick = function (e) {
        var item = e.target.closest('.age-count');
        if (!item) return;
        select(showSlide(ages, slidesOf(ages).indexOf(item)));
    };
    select(start);
}

function RefreshAverage(wheelModel, unitSymbol) {
    if (!wheelModel || !wheelModel.properties) return;
    var p = wheelModel.properties;
    drawFins(byId('AverageMetricFins'), p.colourList || []);
    placeLabels(byId('AverageGaugeLabels'), p.min, p.max, p.numberList || []);
    drawGauge(byId('AverageGaugeMeter'), {
        min: p.min, max: p.max, value: toNumber(wheelModel.valueInUnit), color: p.valueColour,
        text: wheelModel.valueInUnitAsStr || String(wheelModel.valueInUnit), append: unitSymbol || '', goal: NaN
    });
}

// ---- Track: one year's readings on #trackChart ----

var trackHelper = null, trackYear = null;

function SetDotNetHelper(ref) {
    trackHelper = ref;
}

function moveTrackYear(delta) {
    if (trackHelper && trackYear !== null) trackHelper.invokeMethodAsync('MoveYear', trackYear + delta);
}

function toPreviousTrackDate() { moveTrackYear(-1); }

function toNextTrackDate() { moveTrackYear(1); }

function RenderTrack(currentYear, maxYear, minYear, maxValue, minValue, tracks) {
    trackYear = currentYear;
    var label = byId('currentTrackDate'), prev = byId('previousTrackBtn'), next = byId('nextTrackBtn');
    if (label) label.textContent = currentYear;
    if (prev) prev.disabled = currentYear <= minYear;
    if (next) next.disabled = currentYear >= maxYear;
    var canvas = byId('trackChart');
    if (!canvas) return;
    var ctx = canvas.getContext('2d'), w = canvas.width, h = canvas.height;
    var left = 90, right = 30, top = 30, bottom = 60;
    var lo = toNumber(minValue), hi = toNumber(maxValue);
    if (isNaN(lo) || isNaN(hi)) { lo = 0; hi = 1; }
    var pad = hi > lo ? (hi - lo) * 0.1 : 1;
    lo -= pad; hi += pad;
    var yearStart = new Date(currentYear, 0, 1).getTime(), yearEnd = new Date(currentYear + 1, 0, 1).getTime();
    function x(t) { return left + (t - yearStart) / (yearEnd - yearStart) * (w - left - right); }
    function y(v) { return top + (hi - v) / (hi - lo) * (h - top - bottom); }
    ctx.clearRect(0, 0, w, h);
    ctx.font = '22px sans-serif';
    ctx.fillStyle = '#666';
    ctx.strokeStyle = '#e0e4e8';
    ctx.lineWidth = 1;
    ctx.textAlign = 'right';
    ctx.textBaseline = 'middle';
    for (var i = 0; i <= 4; i++) {
        var v = lo + (hi - lo) * i / 4;
        ctx.beginPath(); ctx.moveTo(left, y(v)); ctx.lineTo(w - right, y(v)); ctx.stroke();
        ctx.fillText(v.toFixed(hi - lo < 2 ? 2 : 1), left - 10, y(v));
    }
    ctx.textAlign = 'center';
    ctx.textBaseline = 'top';
    ['Jan', 'Feb', 'Mar', 'Apr', 'May', 'Jun', 'Jul', 'Aug', 'Sep', 'Oct', 'Nov', 'Dec'].forEach(function (m, i) {
        var mid = (new Date(currentYear, i, 1).getTime() + new Date(currentYear, i + 1, 1).getTime()) / 2;
        ctx.fillText(m, x(mid), h - bottom + 15);
    });
    var points = (tracks || []).filter(function (t) { return t && t.value !== null && t.value !== undefined; })
        .map(function (t) { return { t: new Date(t.date).getTime(), v: toNumber(t.value) }; })
        .filter(function (p) { return p.t >= yearStart && p.t < yearEnd; })
        .sort(function (a, b) { return a.t - b.t; });
    ctx.strokeStyle = ctx.fillStyle = '#38A9EF';
    ctx.lineWidth = 4;
    ctx.beginPath();
    points.forEach(function (p, i) { if (i) ctx.lineTo(x(p.t), y(p.v)); else ctx.moveTo(x(p.t), y(p.v)); });
    ctx.stroke();
    points.forEach(function (p) { ctx.beginPath(); ctx.arc(x(p.t), y(p.v), 7, 0, 2 * Math.PI); ctx.fill(); });
}

// ---- User home: scroll position and pull down to refresh ----

window.addEventListener('scroll', function () {
    var hidden = byId('hdnScrollValue');
    if (hidden) hidden.value = Math.round(window.scrollY);
});

function RenderUserHome(scrollValue) {
    window.scrollTo(0, +scrollValue || 0);
    var hidden = byId('hdnScrollValue');
    if (hidden) hidden.value = Math.round(window.scrollY);
    var home = document.querySelector('.user-home');
    if (!home) return;
    var startY = null;
    function start(y) { startY = window.scrollY === 0 ? y : null; }
    function end(y) {
        if (startY !== null && y - startY > 80) location.href = '/result/home/true';
        startY = null;
    }
    home.ontouchstart = function (e) { start(e.touches[0].clientY); };
    home.ontouchend = function (e) { end(e.changedTouches[0].clientY); };
    home.onmousedown = function (e) { e.preventDefault(); start(e.clientY); };
    home.onmouseup = function (e) { end(e.clientY); };
}
