// The main page: the search panel drives the result grid; a row opens its section list, and the
// workflow icon opens the document's workflow history. velrinoPage comes from Index.aspx.
$(function () {
    var page = velrinoPage, texts = page.texts, grid = $('#grid');

    function escape(value) {
        return value === null || value === undefined ? '' : _.escape(String(value));
    }

    function toDate(value) {
        var ms = /\/Date\((-?\d+)\)\//.exec(value);
        return ms ? new Date(parseInt(ms[1], 10)) : null;
    }

    function pad(n) {
        return (n < 10 ? '0' : '') + n;
    }

    // Dates are stored in UTC; a date is shown as stored, a date-time in the browser's time.
    $.extend($.fn.fmatter, {
        customDate: function (value) {
            var d = toDate(value);
            return d ? pad(d.getUTCMonth() + 1) + '/' + pad(d.getUTCDate()) + '/' + d.getUTCFullYear() : '';
        },
        customDateTime: function (value) {
            var d = toDate(value);
            return d ? pad(d.getMonth() + 1) + '/' + pad(d.getDate()) + '/' + d.getFullYear() + ' ' + pad(d.getHours()) + ':' + pad(d.getMinutes()) : '';
        },
        customDecimal: function (value, options) {
            return value === null || value === '' ? '' : numeral(value).format(options.colModel.formatoptions.format || '0,0.[00]');
        },
        nulltext: function (value) {
            return escape(value);
        },
        // The icon column: a toggle for a document's older versions, and its workflow icon.
        wfImage: function (value, options, row) {
            var html = '';
            if (row.isLeaf === 'false') {
                html += '<span class="version-toggle ui-icon ui-icon-triangle-1-e" data-id="' + escape(row.id) + '"></span>';
            }
            if (value > 0) {
                html += '<span class="wf-icon ui-icon ui-icon-clock" title="' + escape(texts.GridWfIconTooltip) + '" data-id="' + escape(row.id) + '"></span>';
            }
            return html;
        }
    });

    var columns = _.map(page.columns, function (c) {
        var column = _.extend({ sortable: true }, c);
        if (c.width) { column.width = parseInt(c.width, 10); column.fixed = true; } else { delete column.width; }
        return column;
    });

    grid.jqGrid({
        url: page.urls.search,
        datatype: 'json',
        mtype: 'GET',
        colModel: columns,
        pager: '#pager',
        rowNum: 20,
        rowList: [10, 20, 50],
        sortname: 'Id',
        sortorder: 'asc',
        viewrecords: true,
        autowidth: true,
        height: 'auto',
        loadtext: texts.GridLoadText,
        emptyrecords: texts.GridEmptyRecordsText,
        pgtext: texts.GridPageText,
        recordtext: texts.GridRecordText,
        jsonReader: { repeatitems: false, id: 'id', root: 'rows', page: 'page', total: 'total', records: 'records' },
        // Older versions come as level 1 rows after their latest version, hidden until it is opened.
        rowattr: function (cells, row) {
            return row.level === '1' ? { 'class': 'older-version', 'data-parent': row.parent } : {};
        },
        serializeGridData: function (data) {
            return $.param(data) + '&' + $('#search-form').serialize();
        },
        loadError: function () {
            showWarning(texts.CannotLoadGridData);
        },
        ondblClickRow: function (rowid) {
            openSections(rowid);
        }
    });

    $('#search-form').on('submit', function (e) {
        e.preventDefault();
        grid.jqGrid('setGridParam', { page: 1 }).trigger('reloadGrid');
    }).on('reset', function () {
        setTimeout(function () { grid.jqGrid('setGridParam', { page: 1 }).trigger('reloadGrid'); }, 0);
    });
    $('#search-form input.date').datepicker();
    $('#search-form input.time').timepicker({ timeFormat: 'H:i' });

    grid.on('click', '.version-toggle', function (e) {
        e.stopPropagation();
        $(this).toggleClass('ui-icon-triangle-1-e ui-icon-triangle-1-s');
        grid.find('tr.older-version[data-parent="' + $(this).data('id') + '"]').toggle();
    });
    grid.on('click', '.wf-icon', function (e) {
        e.stopPropagation();
        openWorkflowHistory($(this).data('id'));
    });

    function showWarning(text) {
        $('#warning-dialog p').text(text);
        $('#warning-dialog').dialog({ modal: true, buttons: [{ text: texts.OkText, click: function () { $(this).dialog('close'); } }] });
    }

    function openSections(docId) {
        $.getJSON(page.urls.sections, { docId: docId }, function (sections) {
            if (!sections.length) {
                showWarning(texts.NoSectionsCountErrorMessage);
                return;
            }
            var list = $('#sections-list').empty();
            _.each(sections, function (s) {
                $('<option>').val(s.Number).text(s.OriginalFilename + ' (' + s.Filesize + ')').appendTo(list);
            });
            list.val(sections[0].Number);
            $('#sections-dialog').dialog({
                modal: true,
                buttons: [
                    { text: texts.OpenText, click: function () {
                        var dialog = $(this);
                        $.get(page.urls.open, { docId: docId, sectionNumber: list.val() })
                            .done(function () { dialog.dialog('close'); })
                            .fail(function () { dialog.dialog('close'); showWarning(texts.CannotOpenFileErrorMessage); });
                    } },
                    { text: texts.CancelDialogText, click: function () { $(this).dialog('close'); } }
                ]
            });
        });
    }

    var workflowTemplate = _.template(
        '<h3><%- wf.WfName %></h3>' +
        '<p><%- t.WorkflowVersionLabel %>: <%- wf.WfVersion %>; <%- t.WorkflowStartDateLabel %>: <%- wf.StartDateString %>; <%- t.WorkflowEndDateLabel %>: <%- wf.EndDateString %></p>' +
        '<table class="table table-condensed workflow-steps"><thead><tr><th><%- t.WfColumnStepNumber %></th><th><%- t.WfColumnStepName %></th>' +
        '<th><%- t.WfColumnType %></th><th><%- t.WfColumnOperation %></th><th><%- t.WfColumnUser %></th><th><%- t.WfColumnDateString %></th><th><%- t.WfColumnDecision %></th></tr></thead><tbody>' +
        '<% _.each(wf.Histories, function (h) { %><tr><td><%- h.StepNumber %></td><td><%- h.StepName %></td><td><%- h.Type %></td><td><%- h.Description %></td>' +
        '<td><%- h.User %></td><td><%- h.DateTimeString %></td><td>' +
        '<% if (h.TaskDecision) { %><strong><%- h.TaskDecision.Name %></strong><% _.each(h.TaskDecision.Fields, function (f) { %><br><%- f.Name %>: <%- f.DisplayValue %><% }); %>' +
        '<% } else if (h.ReasignDecision) { %><%- t.ReassignNewUsers %>: <%- h.ReasignDecision.Entities %><br><%- t.ReassignSubject %>: <%- h.ReasignDecision.Subject %>' +
        '<br><%- t.ReassignMessageLabel %>: <%- h.ReasignDecision.Body %><br><%- t.ReassignMail %>: <%- h.ReasignDecision.MailSentString %>' +
        '<% } else { %><%- t.NoDecisionLabel %><% } %></td></tr><% }); %></tbody></table>');

    function openWorkflowHistory(docId) {
        var dialog = $('#workflow-dialog');
        $.get(page.urls.workflowNames, { docId: docId }, function (html) {
            dialog.html(html);
            $.getJSON(page.urls.history, { docId: docId }, function (history) {
                function show(id) {
                    var wf = _.find(history.Workflows, function (w) { return String(w.Id) === String(id); });
                    dialog.find('.workflow-names a').removeClass('active').filter('[data-workflow-id="' + id + '"]').addClass('active');
                    dialog.find('.workflow-details').html(wf ? workflowTemplate({ wf: wf, t: texts }) : '');
                }
                dialog.find('.workflow-names a').on('click', function (e) {
                    e.preventDefault();
                    show($(this).data('workflow-id'));
                });
                if (history.Workflows.length) { show(history.Workflows[0].Id); }
                dialog.dialog({
                    title: history.WorkflowHistoryDialogTitle,
                    modal: true,
                    width: 900,
                    buttons: [{ text: history.CloseButtonText, click: function () { $(this).dialog('close'); } }]
                });
            });
        });
    }
});
