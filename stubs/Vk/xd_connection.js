// Stand-in for VK's page script (xd_connection.js); see README.md. It holds only what the
// library calls: VK.init, VK.addCallback and VK.External. Each External call prints one console
// line; a box acts later, as a user who accepts: onWindowBlur first, onWindowFocus last.
// The payment boxes are billing: they answer unpaid unless a test has called
// VK.setTestPayment(true) first.
var VK = (function () {
    var callbacks = {};
    var pays = false;
    var balance = 0;

    function later(fn) {
        setTimeout(fn, 0);
    }

    function fire(name, value) {
        if (callbacks[name]) {
            callbacks[name](value);
        }
    }

    function log(name, args) {
        var parts = [];
        for (var i = 0; i < args.length; i++) {
            parts.push(JSON.stringify(args[i]));
        }
        console.log('VK.External.' + name + '(' + parts.join(', ') + ')');
    }

    function box(action) {
        later(function () {
            fire('onWindowBlur');
            if (action) {
                action();
            }
            fire('onWindowFocus');
        });
    }

    function hasParameter(name) {
        return new RegExp('[?&]' + name + '=').test(location.search);
    }

    return {
        init: function (success, failure) {
            later(hasParameter('api_id') && hasParameter('viewer_id') ? success : failure);
        },
        addCallback: function (name, fn) {
            callbacks[name] = fn;
        },
        setTestPayment: function (enabled) {
            pays = enabled;
        },
        External: {
            showInstallBox: function () {
                log('showInstallBox', arguments);
                box(function () { fire('onApplicationAdded'); });
            },
            showSettingsBox: function (settings) {
                log('showSettingsBox', arguments);
                box(function () { fire('onSettingsChanged', settings); });
            },
            showPaymentBox: function (votes) {
                log('showPaymentBox', arguments);
                box(function () {
                    if (pays) {
                        balance += votes;
                        fire('onBalanceChanged', balance);
                    }
                });
            },
            setTitle: function (title) {
                log('setTitle', arguments);
                document.title = title;
            },
            showInviteBox: function () {
                log('showInviteBox', arguments);
                box();
            },
            showMerchantPaymentBox: function (params) {
                log('showMerchantPaymentBox', arguments);
                box();
            },
            saveWallPost: function (hash) {
                log('saveWallPost', arguments);
            },
            setLocation: function (location, fireEvent) {
                log('setLocation', arguments);
            },
            scrollWindow: function (top, speed) {
                log('scrollWindow', arguments);
            },
            resizeWindow: function (width, height) {
                log('resizeWindow', arguments);
            }
        }
    };
})();
