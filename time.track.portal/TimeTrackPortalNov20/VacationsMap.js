// The vacation map (Vacations.aspx). The server writes each month's day codes in ASPxTextBoxMonthNVacations as
// "c," a day, and a click on a day of the grid changes that day's code there:
// 1 working day, 4 weekend, 8 holiday, 3 / 9 booked (whole / half day), 2 / A approved, B-E approved at some level,
// Z an absence shown on the map. The action is the one chosen (3 book, 9 book half a day, 1 unbook, 2 approve);
// days whose ASPxTextBoxMonthNCanInteract code is 0 are not changed.
var vacationsAction = 0;

function setVacationsAction(action) {
    vacationsAction = parseInt(action, 10) || 0;
    var select = document.querySelector('select[name$="ASPxComboBoxAction"]');
    if (select) select.value = String(vacationsAction);
}

function vacationsField(name) {
    return document.querySelector('input[name$="' + name + '"]');
}

function vacationsCodes(field) {
    return field.value.split(',').filter(function (c) { return c !== ''; });
}

function writeVacationsCodes(field, codes) {
    field.value = codes.map(function (c) { return c + ','; }).join('');
}

// The code a day gets from the action, or the same code when the action does not apply to it.
function nextVacationsCode(code, action, keepApproved) {
    switch (action) {
        case 3: return code === '1' || code === '9' ? '3' : code;
        case 9: return code === '1' || code === '3' ? '9' : code;
        case 1: return '39BCDE'.indexOf(code) >= 0 || ('2A'.indexOf(code) >= 0 && !keepApproved) ? '1' : code;
        case 2: return { '3': '2', '9': 'A', 'B': '2', 'D': '2', 'C': 'A', 'E': 'A' }[code] || code;
    }
    return code;
}

var vacationsLabels = { '1': ['', ''], '2': [' FA', '#93C949'], 'A': [' FA2', '#93C949'], '3': [' FM', '#EFE15F'], '9': [' FM2', '#EFE15E'],
    'B': [' FP', '#D0773C'], 'C': [' FP2', '#D0773D'], 'D': [' FP', '#D0773E'], 'E': [' FP2', '#D0773F'] };

// The grid's cell of a month (row) and day (column; column 0 holds the month's name).
function setBKColorByName(row, column, action) {
    action = parseInt(action, 10) || vacationsAction;
    var month = row + 1, day = column - 1;
    var field = vacationsField('ASPxTextBoxMonth' + month + 'Vacations');
    var interact = vacationsField('ASPxTextBoxMonth' + month + 'CanInteract');
    if (!action || !field || day < 0) return;
    var codes = vacationsCodes(field);
    if (day >= codes.length || (interact && interact.value.split(',')[day] === '0')) return;
    var keep = (vacationsField('ASPxTextBoxDontAllowCancelApprovedVacations') || {}).value === '1';
    var code = nextVacationsCode(codes[day], action, keep);
    if (code === codes[day]) return;
    codes[day] = code;
    writeVacationsCodes(field, codes);
    var grid = document.querySelector('[id$="ASPxGridViewScalesEdit"] table');
    var cell = grid && grid.rows[row + 1] && grid.rows[row + 1].cells[column];
    if (cell) {
        cell.textContent = cell.textContent.split(' ')[0] + vacationsLabels[code][0];
        cell.style.backgroundColor = vacationsLabels[code][1];
    }
}

// The toast the grid's days show on hover (their approvers, their conflicts), as the server's ShowAlertBox shows its alerts.
function ShowAlertBox(message, type) {
    Swal.fire({ toast: true, position: 'top-end', showConfirmButton: false, showCloseButton: true, timer: 2000, icon: type, title: message });
}
